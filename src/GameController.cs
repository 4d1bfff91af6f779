/*
 * Runs one hand of a two-player trick-taking card game between the computer (player one) and the
 * human (player two); card numbers 1–5 map to the hand, 6–10 to the closed row and 11–15 to the
 * open row. Start deals every slot from the Dealer in an order set by the static TrumpCaller,
 * registers the cards with ComputerBot and then hands off to TrumpSelectionManager.
 * checkSelectedTrump either accepts a called suit or picks one from two random open cards, and
 * showOpenCards then starts play with the caller leading. Turns pass through setTurn, the click
 * handlers, the move coroutines and evaluateTrick, which gives the lead to each trick's winner.
 * When every slot is destroyed, endGame scores the game, stores the result and loads the Scorecard
 * scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Static, so it keeps its value across scene loads. 1 means the computer calls trump and 2
	/// means the human does; with any other value, dealing, open-card reveal and score text skip
	/// both branches.
	/// </summary>
	public static int TrumpCaller = -1;

	/// <summary>
	/// 0 means no suit has been chosen yet; checkSelectedTrump uses that to decide between a manual
	/// and an automatic pick.
	/// </summary>
	public int TrumpSuite;
	public GameObject[] suiteCards;
	/// <summary>
	/// Instance field, so each new scene starts in manual mode. Once set, the next
	/// checkSelectedTrump call only reveals the open cards and shows the chosen suit.
	/// </summary>
	bool isAutoTrumpSelect;

	[SerializeField]
	private Text whoseTurnText;
	public int playerOneScore = 0;
	public int playerTwoScore = 0;
	/// <summary>
	/// Player one's total carried over from earlier games; endGame adds this game's margin to it
	/// before storing it.
	/// </summary>
	int runningScore = 0;
	[SerializeField]
	private Text playerOneScoreText, playerTwoScoreText;
	public Text gameOverText;
	public Text turnStatusText;
	
	/// <summary>
	/// 1 means the computer may move and 2 means the human may. -1 means neither may; the human's
	/// move also leaves it at -1, which is how evaluateTrick tells who played last.
	/// </summary>
	int whoseTurn = -1;
	/// <summary>
	/// Marks which side has put a card into its trick slot this trick; both are cleared only after
	/// a trick is scored.
	/// </summary>
	bool playerOnePlayed, playerTwoPlayed;

	/// <summary>
	/// Parallel slot arrays. Open slot k lies over closed slot k, so playing open card 11+k reveals
	/// closed card 6+k.
	/// </summary>
	public GameObject[] playerOneHand,
	playerTwoHand,
	playerOneOpen,
	playerTwoOpen,
	playerOneClosed,
	playerTwoClosed;
	[SerializeField]
	private GameObject dealer;
	/// <summary>
	/// Trick slots that show the card each side played, handOne for the computer and handTwo for
	/// the human; their values are what validation and evaluateTrick compare.
	/// </summary>
	public GameObject handOne, handTwo;
	
	/// <summary>
	/// Hides every card and the deck image before Start deals, so slots appear only as their
	/// dealing animation reaches them.
	/// </summary>
	private void Awake()
	{
		hideAllCards();
		GameObject.Find("Sample").GetComponent<Image>().enabled = false;
	}
	private void Start()
	{
		initGame();
	}
	/// <summary>
	/// pid 2 hides the human's hand and shows the computer's hand face up; pid 1 does the reverse.
	/// Destroyed slots are skipped.
	/// </summary>
	public void hideHandCards(int pid)
	{
		if (pid == 2)
		{
			foreach (GameObject card in playerTwoHand)
				if (card)
					card.GetComponent<Image>().enabled = false;
			foreach (GameObject card in playerOneHand)
				if (card)
				{
					card.GetComponent<Image>().enabled = true;
					card.GetComponent<Card>().isFaceUp = true;
					card.GetComponent<Card>().viewCard();
				}
		}
		if (pid == 1)
		{
			foreach (GameObject card in playerOneHand)
				if (card)
					card.GetComponent<Image>().enabled = false;
			foreach (GameObject card in playerTwoHand)
				if (card)
				{
					card.GetComponent<Image>().enabled = true;
					card.GetComponent<Card>().isFaceUp = true;
					card.GetComponent<Card>().viewCard();
				}
		}
	}
	public void hideAllCards()
	{
		foreach (GameObject card in playerTwoClosed)
			if (card)
				card.GetComponent<Image>().enabled = false;
		foreach (GameObject card in playerTwoOpen)
			if (card)
				card.GetComponent<Image>().enabled = false;
		foreach (GameObject card in playerTwoHand)
			if (card)
				card.GetComponent<Image>().enabled = false;
		foreach (GameObject card in playerOneClosed)
			if (card)
				card.GetComponent<Image>().enabled = false;
		foreach (GameObject card in playerOneOpen)
			if (card)
				card.GetComponent<Image>().enabled = false;
		foreach (GameObject card in playerOneHand)
			if (card)
				card.GetComponent<Image>().enabled = false;
	}
	public void initGame()
	{
		gameOverText.enabled = false;
		turnStatusText.enabled = false;
		whoseTurnText.enabled = false;
		handOne.GetComponent<Image>().enabled = false;
		handTwo.GetComponent<Image>().enabled = false;

		// The trick counts start from zero; player one's running score stored by the previous game
		// is kept aside, and endGame stores it plus this game's margin.
		if(ScoreCardManager.playerOneScores.Count > 0)
		{
			runningScore = ScoreCardManager.playerOneScores[ScoreCardManager.playerOneScores.Count];
		}
		playerOneScore = 0;
		playerTwoScore = 0;
		showScore();
		StopCoroutine(dealCardsInit());
		StartCoroutine(dealCardsInit());
	}
	/// <summary>
	/// The end position is read before the card is moved, so the slot's layout position is kept
	/// while the card flies in from the deck over 0.25 seconds.
	/// </summary>
	IEnumerator dealAnimation(GameObject g)
	{
		Vector3 startPos = GameObject.Find("Sample").transform.position;
		Vector3 endPos = g.transform.position;
		g.transform.position = startPos;

		PlaySound(6);
		yield return StartCoroutine(
			MoveObject.use.Translation(g.transform,
								   startPos, endPos, 0.25f, MoveObject.MoveType.Time)
								   );
	}
	/// <summary>
	/// The trump caller's hand is dealt first, then the other hand, then the two closed rows in the
	/// same order. The open rows are given values without animation; they are shown later by
	/// automaticTrumpSelector or showOpenCards.
	/// </summary>
	IEnumerator dealCardsInit()
	{
		GameObject.Find("Sample").GetComponent<Image>().enabled = true;
		if (TrumpCaller == 1)
		{
			for (int i = 0; i < playerOneHand.Length; i++)
			{
				playerOneHand[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				// The computer's own cards go to ComputerBot by card number (hand 1–5 here, open
				// 11–15 below). The human's hand and both closed rows are recorded with owner code
				// 3, and the human's open row with code 2.
				GetComponent<ComputerBot>().cardAdded(playerOneHand[i].GetComponent<Card>().cardValue, i + 1);
				playerOneHand[i].GetComponent<Card>().viewCard();

				yield return StartCoroutine(dealAnimation(playerOneHand[i]));
			}
			for (int i = 0; i < playerTwoHand.Length; i++)
			{
				playerTwoHand[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().addCardOwner(playerTwoHand[i].GetComponent<Card>().cardValue, 3);
				playerTwoHand[i].GetComponent<Card>().viewCard();

				yield return StartCoroutine(dealAnimation(playerTwoHand[i]));
			}
			for (int i = 0; i < playerOneClosed.Length; i++)
			{
				playerOneClosed[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().addCardOwner(playerOneClosed[i].GetComponent<Card>().cardValue, 3);
				playerOneClosed[i].GetComponent<Card>().viewCard();

				yield return StartCoroutine(dealAnimation(playerOneClosed[i]));
			}
			for (int i = 0; i < playerTwoClosed.Length; i++)
			{
				playerTwoClosed[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().addCardOwner(playerTwoClosed[i].GetComponent<Card>().cardValue, 3);
				playerTwoClosed[i].GetComponent<Card>().viewCard();

				yield return StartCoroutine(dealAnimation(playerTwoClosed[i]));
			}
			for (int i = 0; i < playerOneOpen.Length; i++)
			{
				playerOneOpen[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().cardAdded(playerOneOpen[i].GetComponent<Card>().cardValue, i + 11);
			}
			for (int i = 0; i < playerTwoOpen.Length; i++)
			{
				playerTwoOpen[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().addCardOwner(playerTwoOpen[i].GetComponent<Card>().cardValue, 2);
			}
		}
		else if (TrumpCaller == 2)
		{
			for (int i = 0; i < playerTwoHand.Length; i++)
			{
				playerTwoHand[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().addCardOwner(playerTwoHand[i].GetComponent<Card>().cardValue, 3);
				playerTwoHand[i].GetComponent<Card>().viewCard();

				yield return StartCoroutine(dealAnimation(playerTwoHand[i]));
			}
			for (int i = 0; i < playerOneHand.Length; i++)
			{
				playerOneHand[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().cardAdded(playerOneHand[i].GetComponent<Card>().cardValue, i + 1);
				playerOneHand[i].GetComponent<Card>().viewCard();

				yield return StartCoroutine(dealAnimation(playerOneHand[i]));
			}
			for (int i = 0; i < playerTwoClosed.Length; i++)
			{
				playerTwoClosed[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().addCardOwner(playerTwoClosed[i].GetComponent<Card>().cardValue, 3);
				playerTwoClosed[i].GetComponent<Card>().viewCard();

				yield return StartCoroutine(dealAnimation(playerTwoClosed[i]));
			}
			for (int i = 0; i < playerOneClosed.Length; i++)
			{
				playerOneClosed[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().addCardOwner(playerOneClosed[i].GetComponent<Card>().cardValue, 3);
				playerOneClosed[i].GetComponent<Card>().viewCard();

				yield return StartCoroutine(dealAnimation(playerOneClosed[i]));
			}
			for (int i = 0; i < playerTwoOpen.Length; i++)
			{
				playerTwoOpen[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().addCardOwner(playerTwoOpen[i].GetComponent<Card>().cardValue, 2);
			}
			for (int i = 0; i < playerOneOpen.Length; i++)
			{
				playerOneOpen[i].GetComponent<Card>().cardValue = dealer.GetComponent<Dealer>().DealACard();
				GetComponent<ComputerBot>().cardAdded(playerOneOpen[i].GetComponent<Card>().cardValue, i + 11);
			}
		}
		GameObject.Find("Sample").GetComponent<Image>().enabled = false;
		// Dealing finishes before trump selection begins, because the automatic selector reads the
		// open cards' values.
		GetComponent<TrumpSelectionManager>().trumpSelection();
	}
	
	/// <summary>
	/// With a suit already chosen, it shows that suit and reveals the open cards with animation.
	/// With no suit, it switches to automatic mode and starts automaticTrumpSelector. A later call
	/// in automatic mode only reveals the remaining cards instantly and shows the suit.
	/// </summary>
	public void checkSelectedTrump()
	{
		if (!isAutoTrumpSelect)
		{
			if (TrumpSuite != 0)
			{
				GetComponent<TrumpSelectionManager>().showTrumpSuite(TrumpSuite);

				StopCoroutine(showOpenCards(true));
				StartCoroutine(showOpenCards(true));
			}
			else
			{
				GetComponent<TrumpSelectionManager>().changeSuiteSymbols(false);

				// Puts the first suit card at a fixed spot and shows it while the automatic pick
				// runs.
				suiteCards[0].transform.localPosition = new Vector3(210, 25);
				suiteCards[0].GetComponent<Image>().enabled = true;
				isAutoTrumpSelect = true;
				StopCoroutine(automaticTrumpSelector());
				StartCoroutine(automaticTrumpSelector());
			}
		}
		else
		{
			StopCoroutine(showOpenCards(false));
			StartCoroutine(showOpenCards(false));
			GetComponent<TrumpSelectionManager>().showTrumpSuite(TrumpSuite);
		}
	}
	/// <summary>
	/// Deals the caller's open row with two randomly chosen cards face up and the rest face down,
	/// then takes the suit of the higher-ranked of the two as trump. A tie in rank is passed to
	/// trumpSelection2 with both suits and ranks, and this coroutine stops there without revealing
	/// the other cards.
	/// </summary>
	IEnumerator automaticTrumpSelector()
	{
		// Random.Range with ints excludes the upper bound, so both indexes fall in 0–3 and the
		// fifth open card is never picked. The loop redraws until the second index differs, e.g.
		// c1 = 2 and a draw of 2 repeats until 0, 1 or 3 comes up.
		int c1 = Random.Range(0, 4), c2;
		while (true)
		{
			c2 = Random.Range(0, 4);
			if (c2 != c1)
				break;
		}

		GameObject.Find("Sample").GetComponent<Image>().enabled = true;
		if (TrumpCaller == 1)
		{
			for (int i = 0; i < playerOneOpen.Length; i++)
			{
				if (i == c1 || i == c2)
				{
					playerOneOpen[i].GetComponent<Card>().isFaceUp = true;
					playerOneOpen[i].GetComponent<Card>().viewCard();

					yield return StartCoroutine(dealAnimation(playerOneOpen[i]));
					// Face-up cards pause for a second and face-down ones for a quarter second, so
					// the two deciding cards stay in view longer.
					yield return new WaitForSeconds(1f);
				}
				else
				{
					playerOneOpen[i].GetComponent<Card>().isFaceUp = false;
					playerOneOpen[i].GetComponent<Card>().viewCard();

					yield return StartCoroutine(dealAnimation(playerOneOpen[i]));
					yield return new WaitForSeconds(0.25f);
				}
			}
		}
		else if (TrumpCaller == 2)
		{
			for (int i = 0; i < playerTwoOpen.Length; i++)
			{
				if (i == c1 || i == c2)
				{
					playerTwoOpen[i].GetComponent<Card>().isFaceUp = true;
					playerTwoOpen[i].GetComponent<Card>().viewCard();

					yield return StartCoroutine(dealAnimation(playerTwoOpen[i]));
					yield return new WaitForSeconds(1f);
				}
				else
				{
					playerTwoOpen[i].GetComponent<Card>().isFaceUp = false;
					playerTwoOpen[i].GetComponent<Card>().viewCard();

					yield return StartCoroutine(dealAnimation(playerTwoOpen[i]));
					yield return new WaitForSeconds(0.25f);
				}
			}
		}
		GameObject.Find("Sample").GetComponent<Image>().enabled = false;

		// -1 stays only when TrumpCaller is neither 1 nor 2; then r1 equals r2 and the tie branch
		// runs.
		int s1 = -1, r1 = -1, s2 = -1, r2 = -1;

		if (TrumpCaller == 1)
		{
			s1 = playerOneOpen[c1].GetComponent<Card>().cardValue.suite;
			r1 = playerOneOpen[c1].GetComponent<Card>().cardValue.rank;
			s2 = playerOneOpen[c2].GetComponent<Card>().cardValue.suite;
			r2 = playerOneOpen[c2].GetComponent<Card>().cardValue.rank;
		}
		else if (TrumpCaller == 2)
		{
			s1 = playerTwoOpen[c1].GetComponent<Card>().cardValue.suite;
			r1 = playerTwoOpen[c1].GetComponent<Card>().cardValue.rank;
			s2 = playerTwoOpen[c2].GetComponent<Card>().cardValue.suite;
			r2 = playerTwoOpen[c2].GetComponent<Card>().cardValue.rank;
		}

		// Example: open cards with ranks 9 and 12 give the second card's suit, shown for 1.5
		// seconds before the rest are revealed.
		if (r1 > r2)
		{
			TrumpSuite = s1;
			
			GetComponent<TrumpSelectionManager>().showTrumpSuite(TrumpSuite);
			yield return new WaitForSeconds(1.5f);

			StopCoroutine(showOpenCards(false));
			StartCoroutine(showOpenCards(false));
		}
		else if (r2 > r1)
		{
			TrumpSuite = s2;
			
			GetComponent<TrumpSelectionManager>().showTrumpSuite(TrumpSuite);
			yield return new WaitForSeconds(1.5f);

			StopCoroutine(showOpenCards(false));
			StartCoroutine(showOpenCards(false));
		}
		else
		{
			GetComponent<TrumpSelectionManager>().trumpSelection2(s1, r1, s2, r2);
		}
	}
	/// <summary>
	/// wait decides whether each reveal is animated; the automatic path passes false because the
	/// two picked cards were already dealt with animation. Play begins only after the reveal
	/// finishes.
	/// </summary>
	IEnumerator showOpenCards(bool wait)
	{
		GameObject.Find("Sample").GetComponent<Image>().enabled = true;
		if (TrumpCaller == 1)
		{
			for (int i = 0; i < playerOneOpen.Length; i++)
			{
				// Skips cards already face up, such as the two revealed by the automatic pick, so
				// they are not animated twice.
				if (!playerOneOpen[i].GetComponent<Card>().isFaceUp)
				{
					playerOneOpen[i].GetComponent<Card>().isFaceUp = true;
					playerOneOpen[i].GetComponent<Card>().viewCard();

					if (wait)
						yield return StartCoroutine(dealAnimation(playerOneOpen[i]));
				}
			}

			// The other side's open row was never dealt face up, so every card is turned.
			for (int i = 0; i < playerTwoOpen.Length; i++)
			{
				{
					playerTwoOpen[i].GetComponent<Card>().isFaceUp = true;
					playerTwoOpen[i].GetComponent<Card>().viewCard();

					if (wait)
						yield return StartCoroutine(dealAnimation(playerTwoOpen[i]));
				}
			}
		}
		else if (TrumpCaller == 2)
		{
			for (int i = 0; i < playerTwoOpen.Length; i++)
			{
				if (!playerTwoOpen[i].GetComponent<Card>().isFaceUp)
				{
					playerTwoOpen[i].GetComponent<Card>().isFaceUp = true;
					playerTwoOpen[i].GetComponent<Card>().viewCard();

					if (wait)
						yield return StartCoroutine(dealAnimation(playerTwoOpen[i]));
				}
			}

			for (int i = 0; i < playerOneOpen.Length; i++)
			{
				{
					playerOneOpen[i].GetComponent<Card>().isFaceUp = true;
					playerOneOpen[i].GetComponent<Card>().viewCard();

					if (wait)
						yield return StartCoroutine(dealAnimation(playerOneOpen[i]));
				}
			}
		}
		GameObject.Find("Sample").GetComponent<Image>().enabled = false;
		beginPlay();
	}
	public void beginPlay()
	{
		whoseTurnText.enabled = true;
		// The trump caller leads the first trick.
		setTurn(TrumpCaller);
	}
	public void setTurn(int t)
	{
		whoseTurn = t;
		if (whoseTurn == 1)
		{
			whoseTurnText.text = "Computer's Turn";
			// playerTwoPlayed tells the bot whether it is leading or answering the human's card.
			GetComponent<ComputerBot>().myTurn(playerTwoPlayed);
		}
		else if (whoseTurn == 2)
		{
			whoseTurnText.text = "Your Turn";
		}
	}
	/// <summary>
	/// Maps card numbers 1–15 to the computer's slots; any other number returns null. A destroyed
	/// slot also reads as null through Unity's object comparison.
	/// </summary>
	public GameObject getComputerSelectedCardObject(int cardNumber)
	{
		if (cardNumber <= 5)
			return playerOneHand[cardNumber - 1];
		else if (cardNumber <= 10)
			return playerOneClosed[cardNumber - 6];
		else if (cardNumber <= 15)
			return playerOneOpen[cardNumber - 11];
		else
			return null;
	}
	/// <summary>
	/// Follow-suit check against the card in handTwo, the human's card in this trick. A card of
	/// that suit is always legal. Any other card is legal only if the computer has no card of that
	/// suit in its hand, its open row or among its face-up closed cards.
	/// </summary>
	public bool isValidComputerMove(int n)
	{
		if (n < 1 || n > 15)
			return false;
		if (!getComputerSelectedCardObject(n))
			return false;
		if (getComputerSelectedCardObject(n).GetComponent<Card>().cardValue.suite == handTwo.GetComponent<Card>().cardValue.suite)
			return true;

		foreach (GameObject g in playerOneHand)
			if (g && g.GetComponent<Card>().cardValue.suite == handTwo.GetComponent<Card>().cardValue.suite)
				return false;
		foreach (GameObject g in playerOneOpen)
			if (g && g.GetComponent<Card>().cardValue.suite == handTwo.GetComponent<Card>().cardValue.suite)
				return false;
		foreach (GameObject g in playerOneClosed)
			if (g && g.GetComponent<Card>().isFaceUp && g.GetComponent<Card>().cardValue.suite == handTwo.GetComponent<Card>().cardValue.suite)
				return false;
		return true;
	}
	/// <summary>
	/// Ignored unless it is the computer's turn. The card's value moves into handOne and its slot
	/// is destroyed; Unity removes destroyed objects only at the end of the frame, so
	/// animateMoveComputer can still read the slot's position when it starts.
	/// </summary>
	public void onClickComputerCards(int cardNumber)
	{
		if (whoseTurn != 1)
			return;
		turnStatusText.enabled = false;

		if (cardNumber <= 5)
		{
			handOne.GetComponent<Card>().cardValue = playerOneHand[cardNumber - 1].GetComponent<Card>().cardValue;
			Destroy(playerOneHand[cardNumber - 1]);
		}
		else if (cardNumber <= 10)
		{
			handOne.GetComponent<Card>().cardValue = playerOneClosed[cardNumber - 6].GetComponent<Card>().cardValue;
			Destroy(playerOneClosed[cardNumber - 6]);
		}
		else if (cardNumber <= 15)
		{
			handOne.GetComponent<Card>().cardValue = playerOneOpen[cardNumber - 11].GetComponent<Card>().cardValue;

			Destroy(playerOneOpen[cardNumber - 11]);

			// Playing open card 13 looks at closed index 2; if that card is still there it is
			// turned face up and given to ComputerBot as card number 8, its number as a closed
			// card.
			if (playerOneClosed[cardNumber - 11])
			{
				playerOneClosed[cardNumber - 11].GetComponent<Card>().isFaceUp = true;
				GetComponent<ComputerBot>().cardAdded(playerOneClosed[cardNumber - 11].GetComponent<Card>().cardValue, cardNumber - 5);
				playerOneClosed[cardNumber - 11].GetComponent<Card>().viewCard();
			}
		}
		playerOnePlayed = true;
		GetComponent<ComputerBot>().cardRemoved(handOne.GetComponent<Card>().cardValue);

		StopCoroutine(animateMoveComputer(cardNumber));
		StartCoroutine(animateMoveComputer(cardNumber));
	}
	/// <summary>
	/// handOne starts at the played card's position and slides back to its own slot in 0.25
	/// seconds; the trick is evaluated only after it arrives.
	/// </summary>
	IEnumerator animateMoveComputer(int cardNumber)
	{
		GameObject g = getComputerSelectedCardObject(cardNumber);
		Vector3 startPos = g.transform.position;
		Destroy(g);
		Vector3 endPos = handOne.transform.position;
		handOne.transform.position = startPos;
		handOne.GetComponent<Card>().viewCard();
		PlaySound(7);
		yield return StartCoroutine(
			MoveObject.use.Translation(handOne.transform,
								   	   startPos, endPos, 0.25f, MoveObject.MoveType.Time)
								   	   );
		Destroy(getComputerSelectedCardObject(cardNumber));
		playerOnePlayed = true;
		StopCoroutine(evaluateTrick());
		StartCoroutine(evaluateTrick());
	}
	public GameObject getPlayerSelectedCardObject(int cardNumber)
	{
		if (cardNumber <= 5)
			return playerTwoHand[cardNumber - 1];
		else if (cardNumber <= 10)
			return playerTwoClosed[cardNumber - 6];
		else if (cardNumber <= 15)
			return playerTwoOpen[cardNumber - 11];
		else
			return null;
	}
	/// <summary>
	/// Only face-up cards may be chosen. When the human leads (the computer has not played), any
	/// face-up card is legal; otherwise the same follow-suit rule as for the computer applies
	/// against handOne.
	/// </summary>
	public bool isValidPlayerMove(int n)
	{
		if (!getPlayerSelectedCardObject(n).GetComponent<Card>().isFaceUp)
			return false;
		if (!playerOnePlayed)
			return true;
		if (getPlayerSelectedCardObject(n).GetComponent<Card>().cardValue.suite == handOne.GetComponent<Card>().cardValue.suite)
			return true;
		foreach (GameObject g in playerTwoHand)
			if (g && g.GetComponent<Card>().cardValue.suite == handOne.GetComponent<Card>().cardValue.suite)
				return false;
		foreach (GameObject g in playerTwoOpen)
			if (g && g.GetComponent<Card>().cardValue.suite == handOne.GetComponent<Card>().cardValue.suite)
				return false;
		foreach (GameObject g in playerTwoClosed)
			if (g && g.GetComponent<Card>().isFaceUp && g.GetComponent<Card>().cardValue.suite == handOne.GetComponent<Card>().cardValue.suite)
				return false;
		return true;
	}

	public void onClickPlayerCards(int cardNumber)
	{
		if (whoseTurn != 2)
			return;
		if(!isValidPlayerMove(cardNumber))
		{
			turnStatusText.text = "Illegal Move";
			turnStatusText.enabled = true;
			StopCoroutine(blinkTurnStatus());
			StartCoroutine(blinkTurnStatus());
			return;
		}
		// Blocks further clicks during the animation. It also ends blinkTurnStatus and tells
		// evaluateTrick that the human played last.
		whoseTurn = -1;
		turnStatusText.enabled = false;
		// Opening a closed card happens before the open card is copied. The revealed card is
		// marked with owner code 2 so ComputerBot sees it as a known human card.
		if (cardNumber >= 11 && playerTwoClosed[cardNumber - 11])
		{
			playerTwoClosed[cardNumber - 11].GetComponent<Card>().isFaceUp = true;
			playerTwoClosed[cardNumber - 11].GetComponent<Card>().viewCard();
			GetComponent<ComputerBot>().setCardOwner(playerTwoClosed[cardNumber - 11].GetComponent<Card>().cardValue, 2);
		}
		handTwo.GetComponent<Card>().cardValue = getPlayerSelectedCardObject(cardNumber).GetComponent<Card>().cardValue;
		GetComponent<ComputerBot>().setCardOwner(handTwo.GetComponent<Card>().cardValue, 2);

		StopCoroutine(animateMovePlayer(cardNumber));
		StartCoroutine(animateMovePlayer(cardNumber));
	}
	/// <summary>
	/// Runs the same steps as animateMoveComputer for the human's card, flying it into handTwo.
	/// </summary>
	IEnumerator animateMovePlayer(int cardNumber)
	{
		GameObject g = getPlayerSelectedCardObject(cardNumber);
		Vector3 startPos = g.transform.position;
		Destroy(g);
		Vector3 endPos = handTwo.transform.position;
		handTwo.transform.position = startPos;
		handTwo.GetComponent<Card>().viewCard();
		PlaySound(7);
		yield return StartCoroutine(
			MoveObject.use.Translation(handTwo.transform,
								   	   startPos, endPos, 0.25f, MoveObject.MoveType.Time)
								   	   );
		Destroy(getPlayerSelectedCardObject(cardNumber));
		playerTwoPlayed = true;
		StopCoroutine(evaluateTrick());
		StartCoroutine(evaluateTrick());
	}
	/// <summary>
	/// After the first card of a trick, the turn passes to the side that has not played. After the
	/// second, the trick is scored, the slots are cleared and the winner leads the next trick, or
	/// the game ends.
	/// </summary>
	IEnumerator evaluateTrick()
	{
		if (!playerOnePlayed)
			setTurn(1);
		else if (!playerTwoPlayed)
			setTurn(2);
		else
		{
			int s1 = handOne.GetComponent<Card>().cardValue.suite;
			int r1 = handOne.GetComponent<Card>().cardValue.rank;
			int s2 = handTwo.GetComponent<Card>().cardValue.suite;
			int r2 = handTwo.GetComponent<Card>().cardValue.rank;
			// With equal suits the higher rank wins, and a lone trump wins. Otherwise the leader
			// wins: whoseTurn is still 1 when the computer answered, so the human led and wins;
			// whoseTurn is -1 when the human answered, so the computer wins.
			int winner = -1;
			if (s1 == s2)
			{
				if (r1 > r2)
					winner = 1;
				else
					winner = 2;
			}
			else if (s1 == TrumpSuite)
				winner = 1;
			else if (s2 == TrumpSuite)
				winner = 2;
			else if (whoseTurn == 1)
				winner = 2;
			else if (whoseTurn == -1)
				winner = 1;

			// The human's played card is marked with owner code 0 in ComputerBot once the trick is
			// decided.
			GetComponent<ComputerBot>().setCardOwner(handTwo.GetComponent<Card>().cardValue, 0);

			// An extra second when the computer played last, so its card stays in view before the
			// slots clear.
			if(whoseTurn != -1)
				yield return new WaitForSeconds(1f);
			updateScore(winner);
			yield return new WaitForSeconds(1f);
			handOne.GetComponent<Image>().enabled = false;
			handTwo.GetComponent<Image>().enabled = false;
			if (!isTerminal())
			{
				playerOnePlayed = false;
				playerTwoPlayed = false;
				setTurn(winner);
			}
			else
			{
				StopCoroutine(endGame());
				StartCoroutine(endGame());
			}
		}
	}
	/// <summary>
	/// True only when every slot on both sides has been destroyed, that is, when all cards have
	/// been played.
	/// </summary>
	public bool isTerminal()
	{
		foreach (GameObject g in playerOneClosed)
			if (g)
				return false;
		foreach (GameObject g in playerOneOpen)
			if (g)
				return false;
		foreach (GameObject g in playerOneHand)
			if (g)
				return false;

		foreach (GameObject g in playerTwoClosed)
			if (g)
				return false;
		foreach (GameObject g in playerTwoOpen)
			if (g)
				return false;
		foreach (GameObject g in playerTwoHand)
			if (g)
				return false;
		return true;
	}

	public void updateScore(int winner)
	{
		if (winner == 1)
            playerOneScore++;
        else if (winner == 2)
            playerTwoScore++;

		// Winner 1 plays sound 1 and winner 2 plays sound 0.
		PlaySound(winner % 2);

		showScore();
	}
	/// <summary>
	/// The trump caller's target is 8 tricks and the other side's is 7, shown beside each count.
	/// </summary>
	public void showScore()
	{
		if (TrumpCaller == 1)
        {
            playerOneScoreText.text = "Tricks Won " + playerOneScore + "/" + (7 + 1);
            playerTwoScoreText.text = "Tricks Won " + playerTwoScore + "/" + (7 + 0);
        }
        else if (TrumpCaller == 2)
        {
            playerOneScoreText.text = "Tricks Won " + playerOneScore + "/" + (7 + 0);
            playerTwoScoreText.text = "Tricks Won " + playerTwoScore + "/" + (7 + 1);
        }
	}
	/// <summary>
	/// Subtracts each side's target from its trick count; the result decides the winner and is
	/// shown as the score. Example with TrumpCaller 1: 9 and 6 tricks give 9−7−1 = 1 and 6−7 = −1,
	/// so player one wins. Because the counts are changed in place, it must run only once per game.
	/// </summary>
	public int chooseWinner()
	{
		int i = 0;
		playerOneScore -= 7;
		playerTwoScore -= 7;
		if (TrumpCaller == 1)
			playerOneScore--;
		else
			playerTwoScore--;

		if (playerOneScore > playerTwoScore)
			i = 1;
		else if (playerTwoScore > playerOneScore)
			i = 2;

		playerOneScoreText.text = "Score : " + playerOneScore;
		playerTwoScoreText.text = "Score : " + playerTwoScore;

		return i;
	}

	IEnumerator endGame()
	{
		whoseTurnText.enabled = false;
		// Player one is the computer, so its win is shown as a loss to the human; equal scores
		// give the third message.
		switch(chooseWinner())
		{
			case 1 :
				gameOverText.text = "Game Over!\nYou Lose...";
				PlaySound(3);
				break;
			case 2 :
				gameOverText.text = "Game Over!\nYou Win...";
				PlaySound(2);
				break;
			default :
				gameOverText.text = "Game Over!\nPerfect Play...";
				PlaySound(4);
				break;
		}
		handOne.GetComponent<Image>().enabled = false;
		handTwo.GetComponent<Image>().enabled = false;

		gameOverText.enabled = true;
		
		// Only player one's running score is stored; the scorecard shows player two's as its
		// negative.
		ScoreCardManager.addScore(runningScore + playerOneScore);

		yield return new WaitForSeconds(5f);

		// Loading the scene destroys this controller, which runs OnDestroy.
		SceneManager.LoadScene("Scorecard");
	}
	
	/// <summary>
	/// Shows an interstitial ad whenever this controller is destroyed, including when endGame loads
	/// the scorecard.
	/// </summary>
	private void OnDestroy()
	{
		GetComponent<AdmobInterstitial>().showAd();
	}
	
	/// <summary>
	/// Looks up the SoundManager by name on each call and plays the clip at the given index.
	/// </summary>
	void PlaySound(int index)
	{
		GameObject g = GameObject.Find("SoundManager");
		g.GetComponent<SoundManager>().Play(index);
	}

	/// <summary>
	/// Alternates the status text between black and red every 0.3 seconds while it is still the
	/// human's turn; a legal move sets whoseTurn to -1 and ends the loop.
	/// </summary>
	IEnumerator blinkTurnStatus()
	{
		Color[] colors = {Color.red,Color.black};
		int i = 1;
		PlaySound(5);
		while(whoseTurn == 2)
		{
			turnStatusText.color = colors[i];
			yield return new WaitForSeconds(0.3f);
			i = (i + 1) % 2;
		}
	}
}
