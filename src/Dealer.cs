/*
 * Builds and shuffles a 30-card deck in the CardValuesGroup on the same object on Awake, then
 * deals cards from its front.
 */
using UnityEngine;

public class Dealer : MonoBehaviour
{
    private CardValuesGroup deck;

    private void Awake()
    {
        deck = GetComponent<CardValuesGroup>();
        createDeck();
    }

    public bool hasCardValues()
    {
        return deck.hasCardValues();
    }

    public int getCardValuesCount()
    {
        return deck.getCardValuesCount();
    }

    public void createDeck()
    {
        deck = GetComponent<CardValuesGroup>();
        deck.cardValues.Clear();
        
        // Suites 1 and 2 get ranks 8 to 14, and suites 3 and 4 also get a 7, giving 7 + 7 + 8 + 8
        // = 30 cards.
        for (int i = 1; i <= 4; i++)
        {
            if (i >= 3)
            {
                deck.addCardValue(new CardValue(i, 7));     // Join the white card 7 to heart and clubs
            }
            for (int j = 8; j <= 14; j++)
            {
                    deck.addCardValue(new CardValue(i, j));
            }
        }


        // Shuffle algorithm.
        for (int oldIndex = getCardValuesCount() - 1; oldIndex > 0; oldIndex--)
        {
            // This is a Fisher–Yates shuffle. Random.Range with ints excludes the upper bound, so
            // oldIndex + 1 lets a card stay where it is.
            int newIndex = Random.Range(0, oldIndex + 1);
            CardValue temp = deck.cardValues[oldIndex];
            deck.cardValues[oldIndex] = deck.cardValues[newIndex];
            deck.cardValues[newIndex] = temp;
        }
    }

    public CardValue DealACard()
    {
        // Index 0 throws on an empty deck. Every value in the deck is distinct, so the removal
        // takes exactly this first entry.
        CardValue card = deck.cardValues[0];
        deck.removeCardValue(card);       // Like: card = deck.cards.pop()
        return card;
    }

}
