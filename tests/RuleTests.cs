using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>A word counts only when the letters hold each of its letters often enough; its worth is its letter sum times its length.
	/// The hints hold the words of the latest search alone, and a new search stops the running one.</summary>
	[Fact]
	public void LevelCountsOnlyWordsItsLettersCanSpell()
	{
		Engine.Reset();
		new GameObject("WordLibrary").AddComponent<WordLibrary>().text = new TextAsset("CAT\r\nTACT\r\nDOG\r\nSCAT");
		new GameObject("Level2").AddComponent<Level>().letters = "DOGXYZ";
		Level level = new GameObject("Level1").AddComponent<Level>();
		level.letters = "CATSXY";
		for (int i = 0; i < 60; i++)
			Engine.Frame();
		Assert.Equal(2, level.GetTotalWordCount());
		Assert.Equal(new[] { "CAT", "SCAT" }, Level.Hints);
		// CAT (3+1+1)*3 = 15 and SCAT (1+3+1+1)*4 = 24: 39 points, 19 for bronze.
		Assert.Equal(19, level.GetPointsRequiredForBronze());
		// A hint's search, then a new letter set's search before it ends.
		level.RefreshWordCounts();
		Engine.Frame();
		level.letters = "DOGXYZ";
		level.GetWordCounts();
		for (int i = 0; i < 60; i++)
			Engine.Frame();
		Assert.Equal(1, level.GetTotalWordCount());
		Assert.Equal(new[] { "DOG" }, Level.Hints);
	}
}
