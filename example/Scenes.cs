// The five scenes, built in code in place of the engine's scene files: only the objects, components
// and field values that the scripts look up or are given. The art and sounds are placeholders that
// carry a name only.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Program.Load calls this before every load; AddScene stores each builder under its name and
	/// replaces any earlier one, so repeated calls leave the same five entries.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("SlideShow", SlideShow);
		Engine.AddScene("SetupGame", SetupGame);
		Engine.AddScene("Game", Game);
		Engine.AddScene("Scorecard", Scorecard);
	}

	/// <summary>
	/// Sound() with no clip names gives the sound manager an empty soundFiles array, so this screen
	/// has the sound icon but no clips.
	/// </summary>
	static void Menu()
	{
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<MenuBehavior>();
		menu.AddComponent<ShareApp>();
		Sound();
	}

	static void SlideShow()
	{
		// The viewer's Image starts with no sprite; the Next and Previous labels are passed as
		// GameObjects, and the two slide lists hold two and three placeholder sprites.
		GameObject slides = Picture("Slides", null, 0, 0);
		Set(slides.AddComponent<SlidesViewer>(), "nextButton", Label("NextButton").gameObject, "previousButton", Label("PreviousButton").gameObject);
		Set(slides.AddComponent<SlideShowContents>(), "aboutSlides", Sprites("about 1", "about 2"),
			"howToPlaySlides", Sprites("how to play 1", "how to play 2", "how to play 3"));
	}

	static void SetupGame()
	{
		new GameObject("SetupGame").AddComponent<SelectTrumpCaller>().display = Label("Caller").GetComponent<Text>();
		// A second object named Menu lets a typed click such as "Menu onClick 4" reach
		// MenuBehavior here, since Program.Click finds its target by object name.
		new GameObject("Menu").AddComponent<MenuBehavior>();
	}

	static void Game()
	{
		Text whoseTurn = Label("WhoseTurn"), turnStatus = Label("TurnStatus"), gameOver = Label("GameOver"),
			computerScore = Label("ComputerScore"), playerScore = Label("PlayerScore");
		string[] suits = { "diamonds", "spades", "clubs", "hearts" };
		// Diamonds and spades get ranks 8 to 14 and clubs and hearts 7 to 14, from Range(8, 7) and
		// Range(7, 8), so 7 + 7 + 8 + 8 = 30 face sprites, listed suit by suit.
		Sprite[] faces = Sprites(suits.SelectMany((suit, i) => Enumerable.Range(i < 2 ? 8 : 7, i < 2 ? 7 : 8).Select(rank => suit + " " + rank)).ToArray());
		Sprite back = new Sprite("card back");
		GameObject model = new GameObject("CardModel") { tag = "CardModelPrefab" };
		Set(model.AddComponent<CardModel>(), "cardFaces", faces, "cardBack", back);
		Sprite[] symbols = Sprites("cards decide", "diamonds", "spades", "clubs", "hearts");
		// Symbol i sits at x = 60i - 120, from -120 to 120; index 0 is "cards decide" and 1 to 4
		// follow the suit order of the faces, the numbers onClickSuiteCards takes.
		GameObject[] suiteCards = Enumerable.Range(0, 5).Select(i => Picture("Suite" + i, symbols[i], 60 * i - 120, -60)).ToArray();
		Picture("Sample", back, -300, 0);
		GameObject dealer = new GameObject("Dealer");
		dealer.AddComponent<CardValuesGroup>();
		dealer.AddComponent<Dealer>();
		new GameObject("MoveObject").AddComponent<MoveObject>();
		Sound("you won the trick", "computer won the trick", "you win", "you lose", "perfect play", "illegal move", "deal", "play card");

		GameObject controller = new GameObject("GameController");
		GameController game = controller.AddComponent<GameController>();
		controller.AddComponent<ComputerBot>();
		controller.AddComponent<TrumpSelectionManager>();
		controller.AddComponent<AdmobInterstitial>();
		game.suiteCards = suiteCards;
		game.gameOverText = gameOver;
		game.turnStatusText = turnStatus;
		// The computer's seat is playerOne and the person's playerTwo; each seat's slots are
		// numbered hand 1-5, closed 6-10 and open 11-15, and the two trick slots start face up.
		game.playerOneHand = Row("ComputerHand", 1, 300);
		game.playerOneClosed = Row("ComputerClosed", 6, 200);
		game.playerOneOpen = Row("ComputerOpen", 11, 200);
		game.handOne = Card("ComputerTrick", 0, 60, true);
		game.handTwo = Card("PlayerTrick", 0, -60, true);
		game.playerTwoClosed = Row("PlayerClosed", 6, -200);
		game.playerTwoOpen = Row("PlayerOpen", 11, -200);
		game.playerTwoHand = Row("PlayerHand", 1, -300);
		// Set writes these four by name through reflection; the dealer field gets the GameObject
		// itself, not one of its components.
		Set(game, "whoseTurnText", whoseTurn, "playerOneScoreText", computerScore, "playerTwoScoreText", playerScore, "dealer", dealer);
	}

	static void Scorecard()
	{
		Set(new GameObject("Scorecard").AddComponent<ScoreCardManager>(), "displayText", Label("Scores"));
		new GameObject("Menu").AddComponent<MenuBehavior>();
	}

	/// <summary>The sound manager with its status icon: sound on, then off.</summary>
	static void Sound(params string[] clips)
	{
		// The icon starts with no sprite at (300, 300); icons lists the on sprite before the off
		// one, and the clips keep the order given.
		GameObject icon = Picture("SoundIcon", null, 300, 300);
		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		Set(sound.AddComponent<SoundManager>(), "soundFiles", clips.Select(c => new AudioClip(c)).ToArray(),
			"icons", Sprites("sound on", "sound off"), "statusImage", icon);
	}

	/// <summary>Five card slots numbered from the first card number, the way the scripts count them.</summary>
	static GameObject[] Row(string name, int first, float y) =>
		Enumerable.Range(0, 5).Select(i => Card(name + (first + i), 100 * i - 200, y)).ToArray();

	static GameObject Card(string name, float x, float y, bool isFaceUp = false)
	{
		GameObject card = Picture(name, null, x, y);
		// Slots are face down unless asked otherwise, and their Image gets no sprite here.
		card.AddComponent<Card>().isFaceUp = isFaceUp;
		return card;
	}

	static GameObject Picture(string name, Sprite sprite, float x, float y)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y);
		g.AddComponent<Image>().sprite = sprite;
		return g;
	}

	static Text Label(string name) => new GameObject(name).AddComponent<Text>();

	static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();

	/// <summary>Sets serialized fields by name, as the engine's inspector does.</summary>
	static void Set(object target, params object[] namesAndValues)
	{
		// Arguments go in name, value pairs; a name with no such instance field on the object's
		// type makes GetField return null and SetValue throw, and an odd count runs past the
		// array's end.
		for (int i = 0; i < namesAndValues.Length; i += 2)
			target.GetType().GetField((string)namesAndValues[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
				.SetValue(target, namesAndValues[i + 1]);
	}
}
