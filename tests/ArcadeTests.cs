/*
 * Plays arcade mode through commands and checks the printed screen. The dealt letters must be a
 * shuffled library word, and Generate must deal another. A new word raises the total and the
 * clock. A full set deals a new one, and the end screen keeps the best count across a restart.
 */
using System.Linq;
using Xunit;

/// <summary>Arcade from the start; the words of the dealt set are the ones its level search found.</summary>
public class ArcadeTests : Play
{
	[Fact]
	public void ArcadeDealsAShuffledDictionaryWordAndAnotherOnGenerate()
	{
		Start();
		Do(Arcade, "wait 1");
		string letters = Letters();
		// Comparing sorted letters accepts any order of the word.
		Assert.Contains(WordLibrary.library6, w => Sorted(w) == Sorted(letters));
		Assert.Contains("Label (16,0,96,24) Total: 0\n", screen);
		Assert.Contains("Hints(10)", screen);
		Do(Generate);
		Assert.NotEqual(letters, Letters());
		Assert.Contains(WordLibrary.library6, w => Sorted(w) == Sorted(Letters()));
	}

	[Fact]
	public void NewWordAddsFifteenSecondsAndARepeatNone()
	{
		Start();
		Do(Arcade, "wait 1");
		string word = Level.Hints[0];
		int clock = Clock();
		Submit(word);
		Assert.Contains("Total: 1", screen);
		// For a three-letter word the clock must end 10 to 12 seconds above where it was: 15
		// added, less the 3 to 5 seconds the submission takes.
		Assert.InRange(Clock(), clock + 15 - word.Length - 2, clock + 15 - word.Length);
		clock = Clock();
		Submit(word);
		Assert.Contains("Total: 1", screen);
		// A repeat adds nothing, so the clock only falls by the submission time.
		Assert.InRange(Clock(), clock - word.Length - 2, clock - word.Length);
	}

	[Fact]
	public void FindingEveryWordDealsANewSet()
	{
		Start();
		Do(Arcade, "wait 1");
		string letters = Letters();
		string[] words = Level.Hints.ToArray();
		foreach (string word in words)
			Submit(word);
		Assert.Contains("Total: " + words.Length, screen);
		Assert.NotEqual(Sorted(letters), Sorted(Letters()));
	}

	[Fact]
	public void OutOfTimeKeepsTheBestOnlyWhenBeaten()
	{
		Start();
		Do(Arcade, "wait 1");
		Submit(Level.Hints[0]);
		// Sixty seconds run out the arcade clock and show the end screen.
		Do("wait 60");
		foreach (string text in new[] { "finishedText (160,80) Out of Time!", "pointsText (160,130) Words: 1", "highscoreText (160,180) Percent: ", "wordsFoundText (160,230) New Best!", "tapText (160,280) Restart" })
			Assert.Contains("TextMesh " + text, screen);
		Do("tap 160 240");
		Assert.Contains("Label (16,0,96,24) Total: 0\n", screen);
		Assert.Contains("Label (16,216,160,24) Best: 1\n", screen);
		// The best count of 1 comes back from PlayerPrefs after Start.
		Start();
		Assert.Contains("Best: 1", Do(Arcade));
		Assert.Contains("TextMesh wordsFoundText (160,230) Best: 1\n", Do("wait 40"));
	}
}
