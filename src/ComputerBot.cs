/*
 * Plays the computer's side of a trick-taking game. Per suite it keeps its own hand as rank to
 * hand index, and for every rank it has seen it records who holds it. Callers keep this up to date
 * through cardAdded, cardRemoved and setCardOwner. myTurn leads with chooseCard1 or answers the
 * card in handTwo with chooseCard2, then passes the chosen hand index to onClickComputerCards.
 * chooseTrumpSuite scores suites and sets the trump, and ChooseTrumpFromTwo builds on the same
 * scores.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ComputerBot : MonoBehaviour {

    /// <summary>
    /// Scores are stored by position. chooseTrumpSuite sorts them together with suiteNumber, so
    /// position i scores suiteNumber[i], not suite i + 1.
    /// </summary>
    private int[] suiteValues = new int[4];             //{ 0,0,0,0 }

    private int[] suiteNumber = new int[] { 1, 2, 3, 4 };

    private SortedDictionary<int, int>[] myCards = new SortedDictionary<int, int>[4];     // Index 0 : (Diamonds). 1 : (Spades). 2 : (Clubs). 3 : (Hearts)
    private SortedDictionary<int, int>[] cardOwner = new SortedDictionary<int, int>[4];   // Index 0 : (Diamonds). 1 : (Spades). 2 : (Clubs). 3 : (Hearts)
    // Key : Rank. Value : index.
    // Owner : 0 = No one. 1 = Me. 2 = Player two, seen. 3 = Not seen yet.

    void Awake()
    {
        for (int i = 0; i <= 3; i++)
        {
            myCards[i] = new SortedDictionary<int, int>();
            cardOwner[i] = new SortedDictionary<int, int>();
        }
    }

    /// <summary>
    /// Counts non-null slots; destroyed Unity objects convert to false, so they count as empty.
    /// </summary>
    private int countCards(GameObject[] cardsObj)
    {
        int sum = 0;

        foreach(GameObject card in cardsObj)
        {
            if(card)
            {
                ++sum;
            }
        }

        return sum;
    }

    /// <summary>
    /// addCardOwner and setCardOwner call each other only when the key is present or absent
    /// respectively, so at most one hop happens before the write.
    /// </summary>
    public void addCardOwner(CardValue c, int owner)
    {
        if (cardOwner[c.suite - 1].ContainsKey(c.rank))
        {
            setCardOwner(c, owner);
        }
        else
        {
            cardOwner[c.suite - 1].Add(c.rank, owner);
        }
    }

    public void myTurn(bool second)
    {
        int c;

        if (second)
        {
            c = chooseCard2();
        }
        else
        {
            c = chooseCard1();
        }

        GetComponent<GameController>().onClickComputerCards(c);
    }

    /// <summary>
    /// Returns the hand index of the bot's highest card in the suite when no higher card is a
    /// threat and at least one lower card is; otherwise it returns 0. A threat is a card with
    /// player two (owner 2), or an unseen card (owner 3) while player two still holds cards.
    /// Example: the bot holds 13, the 14 was played (owner 0) and player two is seen with the 9, so
    /// this returns the index of the 13.
    /// </summary>
    private int canWinTrick(int suite)
    {
        if (myCards[suite - 1].Count < 1) return 0;

        int myMax = myCards[suite - 1].Keys.Max();   // myMax is max(rank)

        bool playerTwoHandIsNotEmpty = countCards(GetComponent<GameController>().playerTwoHand) != 0;

        foreach (int rank in cardOwner[suite - 1].Keys)
        {
            if (rank > myMax)
            {
                if (cardOwner[suite - 1][rank] == 2 || (playerTwoHandIsNotEmpty && cardOwner[suite - 1][rank] == 3))
                {
                    return 0;
                }
            }
        }

        foreach (int rank in cardOwner[suite - 1].Keys)
        {
            if (rank < myMax)
            {
                if (cardOwner[suite - 1][rank] == 2 || (playerTwoHandIsNotEmpty && cardOwner[suite - 1][rank] == 3))
                {
                    return myCards[suite - 1][myMax];
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// When leading, it first tries to win with trump, then with each other suite in order, and
    /// otherwise sheds a low card.
    /// </summary>
    private int chooseCard1()
    {
        int card = canWinTrick(GetComponent<GameController>().TrumpSuite);
        Debug.Log("Can win trick using trump suite by playing " + card);

        if (card != 0)
        {
            return card;
        }

        for (int suite = 1; suite <= 4; ++suite)
        {
            if (suite == GetComponent<GameController>().TrumpSuite) continue;
            card = canWinTrick(suite);
            Debug.Log("Can win trick using suite: " + suite + " by playing " + card);
            if (card != 0) return card;
        }

        card = chooseLowCard();
        Debug.Log("Playing the card: " + card);

        return card;
    }

    /// <summary>
    /// Picks the non-trump suite with the most cards, taking the earliest suite on ties, and
    /// returns that suite's lowest card. With no non-trump cards it falls back to the lowest trump.
    /// When TrumpSuite is 0, no suite is skipped.
    /// </summary>
    private int chooseLowCard()
    {
        int max = 0;
        int maxSuit = -1;

        for (int suite = 0; suite <= 3; ++suite)
        {
            if (suite == GetComponent<GameController>().TrumpSuite - 1) continue;
            if (myCards[suite].Count > max)
            {
                max = myCards[suite].Count;
                maxSuit = suite + 1;
            }
        }

        if (maxSuit != -1)
            return myCards[maxSuit - 1][myCards[maxSuit - 1].Keys.Min()];
        return myCards[GetComponent<GameController>().TrumpSuite - 1][myCards[GetComponent<GameController>().TrumpSuite - 1].Keys.Min()];

    }

    /// <summary>
    /// 15 is one above the top rank, so an empty suite yields 15.
    /// </summary>
    private int findMinimumRank(int suite)
    {
        int min = 15;
        foreach (int rank in myCards[suite - 1].Keys)
        {
            if (rank < min)
            {
                min = rank;
            }
        }

        return min;
    }

    /// <summary>
    /// Runs when the bot can neither follow suit nor trump. Among the suites other than the led one
    /// and trump, it takes the first suite where player two has no seen card below the bot's lowest
    /// card, and plays that lowest card. Otherwise, or on any exception, chooseLowCard decides.
    /// </summary>
    private int chooseLowCard2()
    {
        try
        { 
            int suite = GetComponent<GameController>().handTwo.GetComponent<Card>().cardValue.suite;
            int trump = GetComponent<GameController>().TrumpSuite;
            List<int> valid_suits = new List<int>() {1,2,3,4};
            valid_suits.Remove(suite);
            if (suite != trump) valid_suits.Remove(trump);
            foreach(int key in valid_suits)
            {
                // A suite the bot lacks has nothing to discard (findMinimumRank would give 15).
                if (myCards[key - 1].Count == 0) continue;
                bool no_cross = true;
                foreach(int rank in cardOwner[key - 1].Keys)
                {
                    if(cardOwner[key-1][rank] == 2 && (rank < findMinimumRank(key) ))
                    {
                        no_cross = false;
                        break;
                    }
                }
                if(no_cross)
                {
                    return myCards[key - 1][findMinimumRank(key)];
                }
            }
        }
        catch
        {
            return chooseLowCard();
        }
        return chooseLowCard();

        
    }

    public void cardAdded(CardValue cardValue, int cardIndex)       // cardIndex: index of the card in hands[] (not the firstindex)
    {
        // SortedDictionary.Add throws if this suite already holds the rank.
        myCards[cardValue.suite - 1].Add(cardValue.rank, cardIndex);
        addCardOwner(cardValue, 1);
    }

    public void cardRemoved(CardValue cardValue) {
        myCards[cardValue.suite - 1].Remove(cardValue.rank);
        // Owner 0 marks the card as out of play, so canWinTrick and chooseLowCard2 stop counting
        // it.
        setCardOwner(cardValue, 0);
    }
    
    public void setCardOwner(CardValue c, int owner)
    {
        if (cardOwner[c.suite - 1].ContainsKey(c.rank))
        {
            cardOwner[c.suite - 1][c.rank] = owner;
        }
        else
        {
            addCardOwner(c, owner);
        }
    }

    /// <summary>
    /// Answers the card in handTwo with the lowest held rank above it in that suite, else the
    /// suite's lowest card, else 0 when the bot has none of the suite. Example: a 10 is led and the
    /// bot holds 8, 12 and 13, so this returns the index of the 12.
    /// </summary>
    private int followSuit()
    {
        int suite = GetComponent<GameController>().handTwo.GetComponent<Card>().cardValue.suite;
        
        if (myCards[suite - 1].Count < 1) return 0;
        
        int rank = GetComponent<GameController>().handTwo.GetComponent<Card>().cardValue.rank;

        for (int i = rank + 1; i < 15; ++i)
        {
            if (myCards[suite - 1].ContainsKey(i))
            {
                return myCards[suite - 1][i];
            }
        }

        return myCards[suite - 1][myCards[suite - 1].Keys.Min()];
    }

    /// <summary>
    /// When following, it follows suit if possible, else plays its lowest trump, else discards
    /// through chooseLowCard2.
    /// </summary>
    private int chooseCard2()
    {
        int card = followSuit();
        
        Debug.Log("Following the suite: " + card);
        
        if (card != 0)
        {
            return card;
        }

        if (myCards[GetComponent<GameController>().TrumpSuite - 1].Count > 0)
        {
            card = myCards[GetComponent<GameController>().TrumpSuite - 1][myCards[GetComponent<GameController>().TrumpSuite - 1].Keys.Min()];
            Debug.Log("Using trump to win the trick: " + card);
            return card;
        }

        card = chooseLowCard2();
        Debug.Log("Throwing a loose card: ");
        return card;
    }

    /// <summary>
    /// Adds 1 + rank to each offered card's suite score, finding the suite by searching suiteNumber
    /// because that array may have been reordered. The higher total becomes trump, and ties go to
    /// s2. Example: s1 scoring 20 with r1 10 reaches 31.
    /// </summary>
    public void ChooseTrumpFromTwo(int s1,int r1,int s2,int r2)
    {
        int i = 0;
        for ( ; i < suiteNumber.Length; ++i)
        {
            if(suiteNumber[i] == s1)
            {
                break;
            }
        }

        suiteValues[i] += 1 + r1;

        int val1 = suiteValues[i];
        i = 0;

        for ( ; i < suiteNumber.Length; ++i)
        {
            if (suiteNumber[i] == s2)
            {
                break;
            }
        }

        suiteValues[i] += 1 + r2;

        int val2 = suiteValues[i];

        if (val1 > val2)
            GetComponent<GameController>().TrumpSuite = s1;
        else
            GetComponent<GameController>().TrumpSuite = s2;

        GetComponent<GameController>().checkSelectedTrump();
    }

    /// <summary>
    /// Scores each suite as the sum of 1 + rank over cards at hand index 5 or below. The best suite
    /// becomes trump if its score reaches 21, and otherwise TrumpSuite is set to 0. Example:
    /// holding the 14 and 8 of hearts gives 15 + 9 = 24, which is enough, while a lone ace gives
    /// 15.
    /// </summary>
    public void chooseTrumpSuite()
    {
        for (int suiteIndex = 0; suiteIndex <= 3; ++suiteIndex)
        {
            foreach (int rank in myCards[suiteIndex].Keys)
            {
                if (myCards[suiteIndex][rank] <= 5)
                {
                    suiteValues[suiteIndex] += 1 + rank;
                }
            }
        }

        // Three passes of adjacent swaps fully sort four entries in descending order. suiteNumber
        // is swapped alongside so each score keeps its suite.
        for (int iteration = 0; iteration <= 2; ++iteration)
        {
            for (int i = 0; i <= 2; ++i)
            {
                if (suiteValues[i] < suiteValues[i + 1])
                {
                    int x = suiteValues[i + 1];
                    suiteValues[i + 1] = suiteValues[i];
                    suiteValues[i] = x;

                    x = suiteNumber[i];
                    suiteNumber[i] = suiteNumber[i + 1];
                    suiteNumber[i + 1] = x;
                }
            }
        }

        if (suiteValues[0] >= 21)
        {
            GetComponent<GameController>().TrumpSuite = suiteNumber[0];
        }
        else
        {
            GetComponent<GameController>().TrumpSuite = 0;
        }

        GetComponent<GameController>().checkSelectedTrump();
    }


}
