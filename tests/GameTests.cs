/*
 * Plays the Game scene through the Play helpers and the same typed clicks the console host sends,
 * then checks what the screen shows, the scores and the captured output. The number given to
 * OpenGame or StartGame is the trump caller, 1 the computer and 2 the person. Several tests
 * rewrite dealt card values or reorder the dealer's deck first, so that a case such as a tie
 * between open cards or following suit comes up every time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
	[Fact]
	public void TheCallersSideIsDealtFirstAndEachCardShowsItsFaceOrBack()
	{
		// Before more frames run, only the person's first hand slot is out, face down, when the
		// person is the caller.
		GameController game = OpenGame(2);
		Assert.Equal("card back", Shown("PlayerHand1"));
		Assert.Null(Shown("ComputerHand1"));

		Engine.RunUntilIdle();
		GameObject[] slots = game.playerOneHand.Concat(game.playerOneClosed).Concat(game.playerOneOpen)
			.Concat(game.playerTwoHand).Concat(game.playerTwoClosed).Concat(game.playerTwoOpen).ToArray();
		// Five slots a row, three rows a seat, two seats: all 30 values differ, one for each of
		// the 30 face sprites the scene builds.
		Assert.Equal(30, slots.Select(s => s.GetComponent<Card>().cardValue).Distinct().Count());
		foreach (GameObject slot in game.playerTwoHand)
			Assert.Equal(Face(slot.GetComponent<Card>().cardValue), Shown(slot.name));
		foreach (GameObject slot in game.playerOneClosed.Concat(game.playerTwoClosed))
			Assert.Equal("card back", Shown(slot.name));
		Assert.Equal("Tricks Won 0/7", Find<Text>("ComputerScore").text);
		// The caller's text reads 0/8 and the other side's 0/7; with caller 1 the next-game test
		// sees the two texts swapped.
		Assert.Equal("Tricks Won 0/8", Find<Text>("PlayerScore").text);
	}

	/// <summary>The caller's suite stands alone at the trump spot, the open cards are up, and the caller has led.</summary>
	static void AssertPlayBegins(GameController game, int caller)
	{
		// 0 is the "cards decide" symbol, never a suit.
		Assert.InRange(game.TrumpSuite, 1, 4);
		Assert.Equal(new[] { "Suite" + game.TrumpSuite }, Enumerable.Range(0, 5).Select(i => "Suite" + i).Where(s => Shown(s) != null));
		Assert.Equal(210, GameObject.Find("Suite" + game.TrumpSuite).transform.localPosition.x);
		// Where(s => s) skips slots whose card was destroyed, since a destroyed object tests
		// false.
		foreach (GameObject slot in game.playerOneOpen.Concat(game.playerTwoOpen).Where(s => s))
			Assert.Equal(Face(slot.GetComponent<Card>().cardValue), Shown(slot.name));
		Assert.Equal(caller == 1, Shown("ComputerTrick") != null);
		Assert.Equal("Your Turn", Find<Text>("WhoseTurn").text);
	}

	[Fact]
	public void TheComputerCallsTrumpAndLeads()
	{
		AssertPlayBegins(StartGame(1), 1);
	}

	[Fact]
	public void ThePersonCallsASuiteOnlyWhileTheChoiceIsOffered()
	{
		GameController game = StartGame(2);
		Assert.Equal(new[] { "cards decide", "diamonds", "spades", "clubs", "hearts" }, Enumerable.Range(0, 5).Select(i => Shown("Suite" + i)));
		Click("GameController onClickSuiteCards 3");
		AssertPlayBegins(game, 2);
		Assert.Equal(3, game.TrumpSuite);
		Click("GameController onClickSuiteCards 2");
		// Once a suit is taken isSelecting is false, so a later click changes nothing.
		Assert.Equal(3, game.TrumpSuite);
	}

	static void SetOpenCards(GameController game, params int[] ranks)
	{
		// Open card i gets suit i + 1, so each has a different suit and a rank known before the
		// draw.
		for (int i = 0; i < ranks.Length; i++)
			game.playerTwoOpen[i].GetComponent<Card>().cardValue = new CardValue(i + 1, ranks[i]);
	}

	[Fact]
	public void ThePersonLetsTheHigherOfTwoOpenCardsDecide()
	{
		GameController game = StartGame(2);
		// Four different ranks: any two drawn cards differ, so the higher one's suit must become
		// trump.
		SetOpenCards(game, 9, 10, 11, 13);
		Program.Click("GameController onClickSuiteCards 0");
		Until(() => game.TrumpSuite != 0);
		CardValue[] drawn = game.playerTwoOpen.Select(c => c.GetComponent<Card>()).Where(c => c.isFaceUp).Select(c => c.cardValue).ToArray();
		Assert.Equal(2, drawn.Length);
		Assert.Equal(drawn.OrderBy(c => c.rank).Last().suite, game.TrumpSuite);
		Engine.RunUntilIdle();
		AssertPlayBegins(game, 2);
	}

	[Fact]
	public void EqualRanksLetThePersonPickOneOfTheTwoSuites()
	{
		GameController game = StartGame(2);
		// All four ranks are equal, so the two drawn cards always tie and the person is shown both
		// suits.
		SetOpenCards(game, 12, 12, 12, 12);
		Click("GameController onClickSuiteCards 0");
		int[] offered = Enumerable.Range(1, 4).Where(s => Shown("Suite" + s) != null).ToArray();
		Assert.Equal(2, offered.Length);
		// A suit whose symbol isn't shown is refused, so TrumpSuite keeps 0.
		Click("GameController onClickSuiteCards " + Enumerable.Range(1, 4).Except(offered).First());
		Assert.Equal(0, game.TrumpSuite);
		Click("GameController onClickSuiteCards " + offered[1]);
		Assert.Equal(offered[1], game.TrumpSuite);
		AssertPlayBegins(game, 2);
	}

	[Fact]
	public void EqualRanksLetTheComputerPickOneOfTheTwoSuites()
	{
		GameController game = OpenGame(1);
		// Past the first card, the computer gets a low hand, so that it calls no suite, and open cards 1-4 of one rank.
		CardValue first = game.playerOneHand[0].GetComponent<Card>().cardValue;
		List<CardValue> deck = Find<CardValuesGroup>("Dealer").cardValues;
		// 12 unless the first dealt card is a 12, so all four cards of that rank are still in the
		// deck.
		int rank = first.rank == 12 ? 13 : 12;
		CardValue[] low = deck.Where(c => c.suite != first.suite && c.rank != rank).OrderBy(c => c.rank).Take(4).ToArray();
		CardValue[] same = deck.Where(c => c.rank == rank).ToArray();
		CardValue[] rest = deck.Except(low).Except(same).ToArray();
		deck.Clear();
		// The deck now runs: four low cards, 15 others, the four same-rank cards, then the rest.
		deck.AddRange(low.Concat(rest.Take(15)).Concat(same).Concat(rest.Skip(15)));

		Until(() => Shown("ComputerOpen15") != null);
		int[] drawn = game.playerOneOpen.Select(c => c.GetComponent<Card>()).Where(c => c.isFaceUp).Select(c => c.cardValue.suite).ToArray();
		Assert.Equal(2, drawn.Length);
		Engine.RunUntilIdle();
		Assert.Contains(game.TrumpSuite, drawn);
		AssertPlayBegins(game, 1);
	}

	[Fact]
	public void ThePersonMustFollowSuitAndAnOpenCardPlayedTurnsUpTheOneBelow()
	{
		GameController game = StartGame(1);
		CardValue led = game.handOne.GetComponent<Card>().cardValue;
		// led.suite % 4 + 1 is always another suit (4 gives 1), so this hand card can't follow;
		// the open card can, with rank 14 unless the led card is 14, then 8.
		game.playerTwoHand[0].GetComponent<Card>().cardValue = new CardValue(led.suite % 4 + 1, 9);
		game.playerTwoOpen[0].GetComponent<Card>().cardValue = new CardValue(led.suite, led.rank == 14 ? 8 : 14);

		Click("GameController onClickPlayerCards 1");
		Assert.Equal("Illegal Move", Find<Text>("TurnStatus").text);
		Click("GameController onClickPlayerCards 6");
		// Both the hand card and the closed card were refused: the sound plays twice and both
		// slots remain.
		Assert.Equal(2, output.ToString().Split("sound: illegal move").Length - 1);
		Assert.True(game.playerTwoHand[0] && game.playerTwoClosed[0]);

		Click("GameController onClickPlayerCards 11");
		// Playing open card 11 turns up closed card 6 below it; 14 beats the led card and 8 loses
		// to a led 14, which the scores check.
		Assert.Equal(Face(game.playerTwoClosed[0].GetComponent<Card>().cardValue), Shown("PlayerClosed6"));
		Assert.Equal(led.rank == 14 ? 1 : 0, game.playerOneScore);
		Assert.Equal(led.rank == 14 ? 0 : 1, game.playerTwoScore);
	}

	[Fact]
	public void AWholeGameEndsOnTheScorecardAndShowsTheAd()
	{
		GameController game = StartGame(2);
		Click("GameController onClickSuiteCards 1");
		PlayToEnd(game);
		Assert.Contains("interstitial ad shown", output.ToString());
		int computer = ScoreCardManager.playerOneScores[1];
		// The person's score is shown as the negative of the computer's.
		Assert.Equal("Number Of Rounds Played: 1\n\nYour Score: " + -computer + "\n\nComputer's Score: " + computer, Find<Text>("Scores").text);
		// The Scorecard scene's own object named Menu takes this click back to the Menu scene.
		Click("Menu onClick 4");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void TheNextGameCountsTricksFromZeroAndAddsToTheStoredScore()
	{
		ScoreCardManager.addScore(3);
		GameController game = StartGame(1);
		Assert.Equal("Tricks Won 0/8", Find<Text>("ComputerScore").text);
		Assert.Equal("Tricks Won 0/7", Find<Text>("PlayerScore").text);
		PlayToEnd(game);
		Assert.Equal(2, ScoreCardManager.playerOneScores.Count);
	}

	[Fact]
	public void NoSoundPlaysWhileItIsOff()
	{
		Program.Load("Menu");
		Click("SoundManager changeStatus");
		Assert.Equal("sound off", Shown("SoundIcon"));
		GameController game = StartGame(1);
		Assert.DoesNotContain("sound:", output.ToString());
		Click("SoundManager changeStatus");
		Assert.Equal("sound on", Shown("SoundIcon"));
		Click("GameController onClickPlayerCards " + LegalCard(game));
		Assert.Contains("sound: play card", output.ToString());
	}
}
