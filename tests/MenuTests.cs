/*
 * Drives the menu scene through scripted clicks and checks the screen, scene, caller or logged
 * console output that each choice produces. Before each choice that leaves the menu, the Menu
 * scene is reloaded. The caller test uses the bare program click and single frames, so it can read
 * the screen in the delay before the Game scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MenuChoicesOpenTheirScreens()
	{
		Program.Load("Menu");
		Click("Menu onClick 1");
		Assert.Equal("how to play 1", Shown("Slides"));
		Program.Load("Menu");
		Click("Menu onClick 2");
		Assert.Equal("about 1", Shown("Slides"));
		Program.Load("Menu");
		// This choice leaves the scene as Menu, so the next click needs no reload.
		Click("Menu onClick 4");
		Assert.Equal("Menu", Engine.scene);
		Click("Menu onClick 0");
		Assert.Equal("Game", Engine.scene);
		Program.Load("Menu");
		Click("Menu onClick 3");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SlidesGoBothWaysAndTheEndButtonsLeadToTheMenu()
	{
		Program.Load("Menu");
		Click("Menu onClick 2");
		// On the first slide the Previous button reads Menu, and on the last slide the Next button
		// does.
		Assert.Equal("Menu", Find<Text>("PreviousButton").text);
		Assert.Equal("Next", Find<Text>("NextButton").text);
		Click("Slides Next");
		Assert.Equal("about 2", Shown("Slides"));
		Assert.Equal("Previous", Find<Text>("PreviousButton").text);
		Assert.Equal("Menu", Find<Text>("NextButton").text);
		Click("Slides Previous");
		Assert.Equal("about 1", Shown("Slides"));
		Click("Slides Previous");
		Assert.Equal("Menu", Engine.scene);
		// Three Next clicks from the first how-to-play slide end back in the menu.
		Click("Menu onClick 1");
		Click("Slides Next");
		Click("Slides Next");
		Click("Slides Next");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void TheFirstCallerIsDrawnAndLaterGamesAlternate()
	{
		Program.Load("Menu");
		// The bare click skips running until idle, so one frame later the Caller text is readable
		// before the scene changes.
		Program.Click("Menu onClick 0");
		Engine.Frame();
		// A Computer caller is shown as 1, and a Player caller as 2.
		int shown = Find<Text>("Caller").text == "Computer" ? 1 : 2;
		Assert.Equal(shown, GameController.TrumpCaller);
		// Returning to the menu hands the call to the other side: 1 becomes 2, and 2 becomes 1.
		Click("Menu onClickMenuSetupGame");
		Assert.Equal("Menu", Engine.scene);
		Assert.Equal(3 - shown, GameController.TrumpCaller);

		// With the caller reset to -1, a caller is drawn and the Game scene loads about 2.5
		// simulated seconds later.
		GameController.TrumpCaller = -1;
		Program.Click("Menu onClick 0");
		Engine.Frame();
		float start = Time.time;
		Until(() => Engine.scene == "Game");
		Assert.InRange(Time.time - start, 2.4f, 2.6f);
		int drawn = GameController.TrumpCaller;

		Program.Load("Menu");
		Program.Click("Menu onClick 0");
		Engine.Frame();
		Assert.Equal(3 - drawn, GameController.TrumpCaller);
		// For example, drawn 1 gives caller 2, shown as Player.
		Assert.Equal(drawn == 1 ? "Player" : "Computer", Find<Text>("Caller").text);
		Until(() => Engine.scene == "Game");
	}

	[Fact]
	public void SharingSendsThePlainTextIntentWithSubjectAndBody()
	{
		Program.Load("Menu");
		Click("Menu shareText");
		// The Android calls are written to the console, which the base constructor redirects into
		// output.
		Assert.Contains("startActivity android.content.Intent\n  setAction ACTION_SEND\n  setType text/plain\n"
			+ "  putExtra EXTRA_SUBJECT | 7-8 Card Game by Talsadex Software Solutions\n  putExtra EXTRA_TEXT | The popular", output.ToString());
	}

	[Fact]
	public void TheSisterGameAndStoreLinksOpen()
	{
		Program.Load("Menu");
		// The first click, with the package not installed, opens the store page. The second
		// launches the installed app.
		Click("Menu share235CardGame");
		AndroidJavaObject.installedPackages.Add("com.Talsadex.TwoThreeFive");
		Click("Menu share235CardGame");
		Click("Menu goolePlay235");
		Click("Menu otherApps");
		Assert.Equal("open market://details?id=com.Talsadex.TwoThreeFive\n"
			+ "startActivity getLaunchIntentForPackage com.Talsadex.TwoThreeFive\n"
			+ "open market://details?id=com.Talsadex.TwoThreeFive\n"
			+ "open https://play.google.com/store/apps/developer?id=Talsadex%20Software%20Solutions\n", output.ToString());
	}
}
