/*
 * Checks that the splash is drawn at once, then that the main menu shows its four buttons and
 * title but no Zen button.
 */
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void SplashWhileLoadingThenMainMenuWithoutZen()
	{
		Build();
		Assert.Contains("DrawTexture (0,0,320,480) splash", Do("wait 0"));
		Do("wait 3");
		foreach (string button in new[] { "(80,168,160,48) Arcade", "(80,216,160,48) Classic", "(80,336,160,48) Leaderboard", "(80,384,160,48) Exit" })
			Assert.Contains("Button " + button + "\n", screen);
		Assert.DoesNotContain("Zen", screen);
		Assert.Contains("GUIText titleText (160,80) Word Game", screen);
	}
}
