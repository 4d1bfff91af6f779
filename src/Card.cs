/*
 * Draws one card on its UI Image. viewCard fetches either the back sprite or the face sprite from
 * the tagged CardModel object, depending on isFaceUp.
 */
using UnityEngine;

public struct CardValue
{
    public int suite;     // { 1, 2, 3, 4 }
    public int rank;      // { 7, 8 .. 14 }

    public CardValue(int s,int r)
    {
        suite = s;
        rank = r;
    }
}

public class Card : MonoBehaviour
{
    public CardValue cardValue;
    public bool isFaceUp;

    private Sprite getCardSprite()
    {
        // The sprite source is looked up by tag again on every call rather than cached.
        GameObject cardModel = GameObject.FindGameObjectWithTag("CardModelPrefab");

        if (!isFaceUp)
        {
            return cardModel.GetComponent<CardModel>().getCardBack();
        }
        else
        {
            return cardModel.GetComponent<CardModel>().getCardFace(cardValue.suite, cardValue.rank);
        }
    }

    public void viewCard()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = getCardSprite();
        GetComponent<UnityEngine.UI.Image>().enabled = true;
    }
}
