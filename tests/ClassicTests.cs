/*
 * Plays classic mode from level select and checks the printed screen. It covers paging through
 * levels, scoring and refusing words, tile moves, shuffle and hints, and the end screen with
 * medals. Best points are seeded by writing PlayerPrefs.txt before Start, which sets medals and
 * unlocks directly.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Level select, classic play, level end and Zen, played from the start. Level 1 is INCHES.</summary>
public class ClassicTests : Play
{
	/// <summary>
	/// The eight words of INCHES, the same 8 that "Not found in 8 words" counts.
	/// </summary>
	static readonly string[] level1Words = { "HES", "HIS", "ICE", "INCH", "INCHES", "NICE", "SHE", "SINCE" };

	[Fact]
	public void LevelSelectShowsNineLevelsAPageWithLevelOneOpen()
	{
		Start();
		Do(Classic);
		// Cells are 96 pixels with the first at (16,72). An open level draws a button, its
		// texture, the number label and its best-points label.
		Assert.Contains("Button (16,72,96,96) \nDrawTexture (16,72,96,96) unlocked\nLabel (16,101,96,96) 1\nLabel (16,144,96,96) 0\n", screen);
		Assert.Contains("Box (112,72,96,96) locked\nLabel (112,101,96,96) 2\n", screen);
		Assert.DoesNotContain("Button (112,72,96,96)", screen);
		Assert.DoesNotContain("Prev", screen);
		Assert.DoesNotContain("titleText", screen);
		Assert.Contains("GUIText levelSelectionText (160,40) Select Level", screen);
		Do(Next);
		Assert.Contains("Label (16,101,96,96) 10\n", screen);
		// Three columns at x 16, 112 and 208 and rows at y 72, 168 and 264 give nine levels a
		// page. Number labels sit 29 pixels down, so level 18 is at (208,293).
		Assert.Contains("Label (208,293,96,96) 18\n", screen);
		Do(Next, Next);
		Assert.Contains("Label (208,101,96,96) 30\n", screen);
		// The last page holds only 28, 29 and 30 in its first row.
		Assert.DoesNotContain("Label (16,197,96,96)", screen);
		Assert.DoesNotContain("Next", screen);
		Do(Prev);
		Assert.Contains("Label (16,101,96,96) 19\n", screen);
		Assert.Contains("Arcade", Do(Back));
		Build();
		Levels levels = GameObject.Find("Levels").GetComponent<Levels>();
		// With 18 levels, page 2 is the last, so Next must be gone there.
		levels.levels = levels.levels.Take(18).ToArray();
		Assert.Contains("Label (208,293,96,96) 18\n", Do("wait 4", Classic, Next));
		Assert.DoesNotContain("Next", screen);
	}

	[Fact]
	public void ClassicWordsAreScoredListedOrRefused()
	{
		Start();
		Do(Classic, Level1);
		// A fresh five-minute level shows 04:5 followed by any digit.
		Assert.Matches(@"Label \(224,0,64,24\) 04:5\d\n", Submit("INCH"));
		Assert.Contains("Label (80,24,64,192) INCH\n", screen);
		Assert.Contains("Label (16,0,96,24) Pts: 36/115\n", screen);
		// One of 8 words is 12.5 percent, shown as 12%.
		Assert.Contains("Label (96,0,96,24) 12%  1/8\n", screen);
		Assert.Contains("Label (80,216,160,24) Not found in 8 words\n", Submit("SHIN"));
		Assert.Contains("Pts: 36/115", screen);
		// The refusal message is cleared within a second.
		Assert.Contains("Label (80,216,160,24) \n", Do("wait 1"));
		Assert.Contains("Not found in 8 words", Do(SubmitButton));
	}

	[Fact]
	public void ClearShuffleAndHintsHelpWithoutScoring()
	{
		Start();
		// The taps pick letter1 and letter2 on the source row. letter2 moves to the target row,
		// world y 210, printed as 270.
		Do(Classic, Level1, "tap 35 340", "tap 85 340");
		Assert.Contains("TextMesh letter2 (85,270) N", screen);
		Do(Clear);
		// After Clear all six letters are back on the source row.
		Assert.Equal(6, Regex.Matches(screen, @"TextMesh letter\d \(\d+,340\)").Count);
		Do(Shuffle);
		Assert.NotEqual("INCHES", Letters());
		Assert.Equal("CEHINS", Sorted(Letters()));
		Submit("INCH");
		Assert.Contains("Searching...", Do(Hints));
		Assert.Contains("Hints(2)", screen);
		string hint = Regex.Match(Do("wait 4"), @"Hint: (\S+)\n").Groups[1].Value;
		// The hint shows every odd index as '*', so NICE is shown as N*C*.
		Assert.Contains(hint, level1Words.Where(w => w != "INCH").Select(w => string.Concat(w.Select((c, i) => i % 2 == 1 ? '*' : c))));
	}

	[Fact]
	public void LevelEndsOnTimeAndKeepsTheBestAcrossRestarts()
	{
		Start();
		Do(Classic, Level1);
		Submit("INCH");
		// Three hundred seconds run out the five-minute clock.
		Do("wait 300");
		foreach (string text in new[] { "finishedText (160,80) Level Finished!", "pointsText (160,130) Points 36", "highscoreText (160,180) Highscore 36", "wordsFoundText (160,230) Words 1/8", "tapText (160,280) Tap to Continue" })
			Assert.Contains("TextMesh " + text + "\n", screen);
		Assert.Contains("SpriteRenderer unlockedStar (160,380) starNone", screen);
		Assert.Contains("Label (16,144,96,96) 36\n", Do("tap 160 240"));
		Assert.Contains("Box (112,72,96,96) locked", screen);
		Start();
		Assert.Contains("Label (16,144,96,96) 36\n", Do(Classic));
		Assert.Contains("Pts: 0/115", Do("wait 301", Level1));
	}

	[Fact]
	public void FindingEveryWordEndsWithGoldAndOpensTheNextLevel()
	{
		Start();
		Do(Classic, Level1);
		foreach (string word in level1Words)
			Submit(word);
		Assert.Contains("Words 8/8", Do("wait 1"));
		Assert.Contains("unlockedStar (160,380) starGold", screen);
		Do("tap 160 240");
		Assert.Contains("DrawTexture (16,72,96,96) gold\n", screen);
		Assert.Contains("Button (112,72,96,96) \nDrawTexture (112,72,96,96) unlocked\n", screen);
	}

	/// <summary>Bronze, silver and gold at 50, 75 and 90 percent of level 1's 230 points; bronze opens level 2.</summary>
	[Theory]
	[InlineData(114, "unlocked", false)]
	[InlineData(115, "bronze", true)]
	[InlineData(172, "silver", true)]
	[InlineData(207, "gold", true)]
	public void BestPointsGiveTheMedalAndOpenTheNextLevel(int points, string icon, bool level2Open)
	{
		// The file is written before Start, so the cleared PlayerPrefs cache reads it on first
		// use.
		File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), "Points_Level_1=" + points);
		Start();
		Do(Classic);
		Assert.Contains("DrawTexture (16,72,96,96) " + icon + "\n", screen);
		Assert.Equal(level2Open, screen.Contains("Button (112,72,96,96)"));
	}

	[Fact]
	public void BronzeOnLevel30UnlocksZenWithoutAClock()
	{
		// 999 points on levels 1 to 29 open every level up to 30.
		File.WriteAllLines(Path.Combine(folder, "PlayerPrefs.txt"), Enumerable.Range(1, 29).Select(i => "Points_Level_" + i + "=999"));
		Start();
		// Page 4 puts level 30 in the cell from (208,72) to (304,168), which the tap at (256,120)
		// falls inside.
		Do(Classic, Next, Next, Next, "tap 256 120");
		foreach (string word in new[] { "WEIGHT", "EIGHT", "WHITE", "WITH" })
			Submit(word);
		Assert.Contains("TextMesh tapText (160,280) Zen Mode Unlocked", Do("wait 300"));
		Start();
		Assert.Contains("Button (80,264,160,48) Zen", screen);
		Do(Zen, Level1);
		Assert.Contains("Label (224,0,64,24) Unlimited", screen);
		Assert.Contains("Unlimited", Do("wait 400"));
	}
}
