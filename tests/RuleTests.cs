using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>A word counts only when the letters hold each of its letters often enough; its worth is its letter sum times its length.</summary>
	[Fact]
	public void LevelCountsOnlyWordsItsLettersCanSpell()
	{
		Engine.Reset();
		new GameObject("WordLibrary").AddComponent<WordLibrary>().text = new TextAsset("CAT\nTACT\nDOG\nSCAT");
		Level level = new GameObject("Level1").AddComponent<Level>();
		level.letters = "CATSXY";
		for (int i = 0; i < 60; i++)
			Engine.Frame();
		Assert.Equal(2, level.GetTotalWordCount());
		Assert.Equal(new[] { "CAT", "SCAT" }, Level.Hints);
		// CAT (3+1+1)*3 = 15 and SCAT (1+3+1+1)*4 = 24: 39 points, 19 for bronze.
		Assert.Equal(19, level.GetPointsRequiredForBronze());
	}
}
