/*
 * Plays the game from its main menu with the Play helpers, checking the printed screen and the log
 * that Build redirects: leaderboard sign-in, Escape, Exit, background colours, tile shadows and
 * ads.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Leaderboard, Escape, Exit, the looks and the ads, from the start.</summary>
public class MenuTests : Play
{
	[Fact]
	public void LeaderboardSignsInFirstThenShowsTheBoards()
	{
		Start();
		Do(Leaderboard);
		Assert.Contains("PlayGameServices: authenticated", log.ToString());
		// The first tap only signs in; the boards open on the second.
		Assert.DoesNotContain("PlayGameServices: leaderboards", log.ToString());
		Do(Leaderboard);
		Assert.Contains("PlayGameServices: leaderboards", log.ToString());
		Do(Classic, Level1);
		Assert.Contains("PlayGameServices: score 1 submitted to YOUR_LEVEL_LEADERBOARD_ID", log.ToString());
	}

	[Fact]
	public void EscapeReturnsToTheMainMenu()
	{
		Start();
		// The Arcade button's rectangle marks the main menu.
		Assert.Contains("Button (80,168,160,48) Arcade", Do(Classic, "key Escape"));
		Assert.Contains("Button (80,168,160,48) Arcade", Do(Arcade, "key Escape"));
		Assert.DoesNotContain("TextMesh letter1", screen);
	}

	[Fact]
	public void ExitEndsTheLoop()
	{
		Build();
		StringWriter output = new StringWriter();
		Engine.Run(new StringReader("wait 4\n" + Exit + "\nwait 1\n"), output);
		// Three commands run, but only two lines may start with "-- ", so nothing is printed after
		// Exit.
		Assert.Equal(2, Regex.Matches(output.ToString(), "^-- ", RegexOptions.Multiline).Count);
	}

	[Fact]
	public void BackgroundIsRecolouredAtEachScreenAndShadowsFollowTheirTile()
	{
		Start();
		Assert.Matches(@"SpriteRenderer Background \(0,480\) background[12] ", screen);
		// A one-colour list leaves the next screen only that colour to pick.
		GameObject.Find("Background").GetComponent<RandomColor>().colors = new[] { new Color(0f, 0f, 1f, 1f) };
		Assert.Contains("RGBA(0.00, 0.00, 1.00, 1.00)", Do(Classic));
		Assert.Contains("TextMesh shadow (37,342) I\n", Do(Level1));
	}

	[Fact]
	public void BannerHidesInPlayAndInterstitialsShowWhenAllowed()
	{
		Start();
		Assert.Contains("AdMob: banner created", log.ToString());
		Assert.Contains("AdMob: interstitial shown", log.ToString());
		Do("wait 120", Arcade);
		Assert.Contains("AdMob: banner hidden", log.ToString());
		// Searching only the log after the last hide ignores earlier banner shows.
		Assert.DoesNotContain("banner shown", log.ToString().Split("AdMob: banner hidden").Last());
		Do("wait 35");
		// Counting the interstitials, not just finding one, tells the second apart from the one at
		// start.
		Assert.Equal(2, Regex.Matches(log.ToString(), "AdMob: interstitial shown").Count);
		Assert.Contains("AdMob: banner shown", log.ToString().Split("banner hidden").Last());
	}
}
