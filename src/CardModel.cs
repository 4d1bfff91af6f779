/*
 * Supplies the card back sprite and the face sprites, with all faces kept in one flat array.
 */
using UnityEngine;

public class CardModel : MonoBehaviour
{

    [SerializeField]
    private Sprite[] cardFaces; // diamonds, then spades, then clubs, then hearts
    [SerializeField]
    private Sprite cardBack;

    /// <summary>
    /// Offsets make each suite's ranks consecutive: diamonds 8..14 map to 0..6, spades to 7..13,
    /// clubs 7..14 to 14..21 and hearts 7..14 to 22..29. Any other suite is read as hearts.
    /// </summary>
    public Sprite getCardFace(int suite, int rank)
    {
        if(suite == 1)
        {
            return cardFaces[rank - 8];     // Diamonds.
        }

        if(suite == 2)
        {
            return cardFaces[rank - 1];     // Spades.
        }

        if(suite == 3)
        {
            return cardFaces[rank + 7];     // Clubs.
        }

        return cardFaces[rank + 15];        // Hearts.
    }

    public Sprite getCardBack()
    {
        return cardBack;
    }

}
