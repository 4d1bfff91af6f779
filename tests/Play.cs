using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's state is static, as in the engine, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game through example/'s scenes and clicks, as a person at the start does.</summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Console.SetOut(output);
		GameController.TrumpCaller = -1;
		ScoreCardManager.playerOneScores.Clear();
		SoundManager.soundStatus = true;
		Engine.quit = false;
		AndroidJavaObject.installedPackages.Clear();
	}

	protected static void Click(string line)
	{
		Program.Click(line);
		Engine.RunUntilIdle();
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static string Shown(string name) => Find<Image>(name).enabled ? Find<Image>(name).sprite.name : null;

	/// <summary>Runs frames until the condition holds, for at most a simulated minute.</summary>
	protected static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 3000 && !condition(); i++)
			Engine.Frame();
		Assert.True(condition());
	}

	protected static string Face(CardValue card) => new[] { "", "diamonds", "spades", "clubs", "hearts" }[card.suite] + " " + card.rank;

	/// <summary>From the menu, with the given caller, to the frame in which the Game scene loads.</summary>
	protected static GameController OpenGame(int caller)
	{
		GameController.TrumpCaller = 3 - caller;
		Program.Load("Menu");
		Program.Click("Menu onClick 0");
		Until(() => Engine.scene == "Game");
		return Find<GameController>("GameController");
	}

	/// <summary>From the menu, with the given caller, to the person's first click in the Game scene.</summary>
	protected static GameController StartGame(int caller)
	{
		GameController game = OpenGame(caller);
		Engine.RunUntilIdle();
		return game;
	}

	static CardValue ValueOf(GameObject slot) => slot.GetComponent<Card>().cardValue;

	static bool HasCards(GameController game) => Enumerable.Range(1, 15).Any(n => game.getPlayerSelectedCardObject(n));

	/// <summary>A face-up card of the person's that follows the computer's lead if it can.</summary>
	protected static int LegalCard(GameController game)
	{
		int[] faceUp = Enumerable.Range(1, 15).Where(n => game.getPlayerSelectedCardObject(n) && game.getPlayerSelectedCardObject(n).GetComponent<Card>().isFaceUp).ToArray();
		int[] following = faceUp.Where(n => Shown("ComputerTrick") != null && ValueOf(game.getPlayerSelectedCardObject(n)).suite == ValueOf(game.handOne).suite).ToArray();
		return (following.Length > 0 ? following : faceUp)[0];
	}

	/// <summary>
	/// Plays legal cards to the end, checking each trick: the cards shown, the computer following
	/// suit, the winner by suit, trump and lead, and the winner leading next. Then checks the
	/// margins and the result shown, and that the scorecard follows with the running score stored.
	/// </summary>
	protected static void PlayToEnd(GameController game)
	{
		int running = ScoreCardManager.playerOneScores.Count > 0 ? ScoreCardManager.playerOneScores.Last().Value : 0, computerWon = 0;
		while (HasCards(game))
		{
			bool computerLed = Shown("ComputerTrick") != null;
			int n = LegalCard(game);
			CardValue mine = ValueOf(game.getPlayerSelectedCardObject(n));
			bool computerHolds = game.playerOneHand.Concat(game.playerOneOpen).Concat(game.playerOneClosed.Where(c => c && c.GetComponent<Card>().isFaceUp))
				.Any(c => c && ValueOf(c).suite == mine.suite);
			int computerScore = game.playerOneScore, tricks = game.playerOneScore + game.playerTwoScore;

			Program.Click("GameController onClickPlayerCards " + n);
			Until(() => game.playerOneScore + game.playerTwoScore > tricks);

			CardValue theirs = ValueOf(game.handOne);
			Assert.Equal(Face(theirs), Shown("ComputerTrick"));
			Assert.Equal(Face(mine), Shown("PlayerTrick"));
			if (!computerLed && computerHolds)
				Assert.Equal(mine.suite, theirs.suite);
			bool computerWins = theirs.suite == mine.suite ? theirs.rank > mine.rank
				: theirs.suite == game.TrumpSuite || (mine.suite != game.TrumpSuite && computerLed);
			Assert.Equal(computerScore + (computerWins ? 1 : 0), game.playerOneScore);
			computerWon += computerWins ? 1 : 0;
			if (!HasCards(game))
				break;
			Engine.RunUntilIdle();
			Assert.Equal(computerWins, Shown("ComputerTrick") != null);
		}
		Until(() => Find<Text>("GameOver").enabled);
		int margin = computerWon - 7 - (GameController.TrumpCaller == 1 ? 1 : 0);
		Assert.Equal("Score : " + margin, Find<Text>("ComputerScore").text);
		Assert.Equal("Score : " + -margin, Find<Text>("PlayerScore").text);
		Assert.Equal(margin > 0 ? "Game Over!\nYou Lose..." : margin < 0 ? "Game Over!\nYou Win..." : "Game Over!\nPerfect Play...", Find<Text>("GameOver").text);
		Engine.RunUntilIdle();
		Assert.Equal("Scorecard", Engine.scene);
		Assert.Equal(running + margin, ScoreCardManager.playerOneScores.Last().Value);
	}
}
