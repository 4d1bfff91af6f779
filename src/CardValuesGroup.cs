/*
 * Holds an ordered list of card values, used as a deck or a hand, with add, remove, count and lazy
 * enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardValuesGroup : MonoBehaviour
{
    public List<CardValue> cardValues = new List<CardValue>();

    public bool hasCardValues()
    {
        return cardValues != null && cardValues.Count > 0;
    }

    public int getCardValuesCount()
    {
        if (cardValues == null) return 0;
        return cardValues.Count;
    }

    /// <summary>
    /// Lazy, so changing the list in the middle of the loop makes it throw.
    /// </summary>
    public IEnumerable<CardValue> getCardValues()
    {
        foreach (CardValue cardValue in cardValues)
        {
            yield return cardValue;
        }
    }

    public void addCardValue(CardValue newcardValue)
    {
        cardValues.Add(newcardValue);
    }

    /// <summary>
    /// Removes the first element with equal suite and rank, using the struct's default field
    /// comparison.
    /// </summary>
    public void removeCardValue(CardValue cardValue)
    {
        cardValues.Remove(cardValue);
    }


}
