/*
 * Runs a six-letter word game in Unity: OnGUI draws whichever screen the static menuState names,
 * and Update polls clicks and taps and shows or hides the scene objects that belong to that
 * screen. Screen changes go through NewState, whose coroutine fades a full-screen overlay in,
 * swaps menuState while the screen is covered, and fades it back out. On the play screen, clicked
 * letter objects glide into numbered target boxes and their text builds targetLetters. SubmitWord
 * checks that string against WordLibrary, files it by length and scores it, then ResetLetters
 * returns the letters home. Classic and Zen play a numbered Level scored against point thresholds,
 * while Arcade keeps drawing new letter sets on the LevelHidden object and adds 15 seconds per
 * word. The static isCurrentlyMoving flag is set while a letter animation runs, and it keeps
 * clicks and the Clear, Shuffle and Submit buttons from starting another one.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameController : MonoBehaviour {

	public GUISkin customSkin; // Public GUISkin so we can add graphics in the Unity editor
	public GUISkin menuSkin; // Public GUISkin so we can add graphics in the Unity editor
	/// <summary>
	/// Skin for the level-number and points labels on the level-select grid; OnGUI switches to it
	/// per cell and back to menuSkin after the grid.
	/// </summary>
	public GUISkin basicSkin; 
	/// <summary>
	/// Level-select cell icons, picked by the level's LevelState; unlockedTexture is also the
	/// default for any state without its own case and the background drawn under a locked icon.
	/// </summary>
	public Texture unlockedTexture;
	public Texture unlockedBronzeTexture;
	public Texture unlockedSilverTexture;
	public Texture unlockedGoldTexture;
	public Texture lockedTexture;
	/// <summary>
	/// Stretched over the whole screen while menuState is Loading.
	/// </summary>
	public Texture splashTexture;
	
	/// <summary>
	/// Shown only on the FinishedScreen; its TextMesh children are found by object name and
	/// rewritten on every OnGUI call there, and its "unlockedStar" child gets one of the sprites
	/// below.
	/// </summary>
	public GameObject finished;
	public Sprite noneUnlockedTexture;
	public Sprite bronzeUnlockedTexture;
	public Sprite silverUnlockedTexture;
	public Sprite goldUnlockedTexture;
	
	/// <summary>
	/// Update enables these GUIText objects only while their own screen (main menu or level select)
	/// is active.
	/// </summary>
	public GameObject titleText;
	public GameObject levelSelectionText;

	/// <summary>
	/// Holds the Levels component whose levels array (classic and Zen) and arcades entry (Arcade)
	/// supply word counts and points.
	/// </summary>
	public GameObject levels;
	
	/// <summary>
	/// Current level-select page; each page shows nine levels, so page 0 holds levels 1 to 9 and
	/// page 2 starts at level 19.
	/// </summary>
	int start = 0;

	/// <summary>
	/// Holds targetBox1, targetBox2 and so on, the slots a clicked letter moves into, in click
	/// order.
	/// </summary>
	public GameObject targetParent;
	/// <summary>
	/// Holds sourceBox1 to sourceBox6, the home slots that SetupLevel copies into tempPositions.
	/// </summary>
	public GameObject sourceParent;
	/// <summary>
	/// Holds the six letter objects letter1 to letter6, each with a TextMesh and a collider that
	/// the raycast in LetterClick hits.
	/// </summary>
	public GameObject letterParent;

	/// <summary>
	/// Home positions of the six letters, refilled by each SetupLevel call; ResetLetters moves
	/// letter i back to entry i, so it needs SetupLevel to have run first.
	/// </summary>
	Vector3[] tempPositions;
	/// <summary>
	/// Letters placed so far, in click order; MoveLetter appends each letter's upper-cased text and
	/// SetupLevel empties it.
	/// </summary>
	string targetLetters = string.Empty;
	/// <summary>
	/// Hint line on the play screen: "Searching...", "Hint: ..." or empty after a correct word or a
	/// time-out.
	/// </summary>
	string hintLetters = string.Empty;
	/// <summary>
	/// Set by NotInWordsPool and cleared again two seconds later.
	/// </summary>
	string ErrorMsg = string.Empty;

	/// <summary>
	/// With t advanced by deltaTime times 16, a move takes about 1/16 s; at 60 frames per second t
	/// grows by about 0.27 per frame, so four frames.
	/// </summary>
	float moveSpeed = 16f; // Letter movement speed

	/// <summary>
	/// 1x1 texture stretched over the screen at the end of every OnGUI call; changeState animates
	/// its alpha to fade scenes in and out.
	/// </summary>
	Texture2D blendInOut;

	/// <summary>
	/// Zero-based index into lvls.levels; the matching scene object is named "Level" +
	/// (selectedLevel + 1). Arcade sets it to 0.
	/// </summary>
	int selectedLevel = -1;
	
	/// <summary>
	/// Set on a frame where a press was acted on; any other frame clears it, so two consecutive
	/// frames cannot both act.
	/// </summary>
	bool touching = false;
	/// <summary>
	/// True while MoveLetter or ResetLetters runs; LetterClick and the Clear, Shuffle and Submit
	/// buttons do nothing while it is set.
	/// </summary>
	public static bool isCurrentlyMoving;

	/// <summary>
	/// Scroll offsets of the four found-word columns; InitLevel zeroes them and SubmitWord pushes
	/// their y to infinity to show the newest entries.
	/// </summary>
	Vector2 scroll3LetterWordsPosition = Vector2.zero;
	Vector2 scroll4LetterWordsPosition = Vector2.zero;
	Vector2 scroll5LetterWordsPosition = Vector2.zero;
	Vector2 scroll6LetterWordsPosition = Vector2.zero;

	/// <summary>
	/// Found words split by length, created fresh by InitLevel; the play screen joins each list
	/// into its column, so InitLevel has to run before that screen draws.
	/// </summary>
	List<string> found3LetterWords;
	List<string> found4LetterWords;
	List<string> found5LetterWords;
	List<string> found6LetterWords;

	/// <summary>
	/// Distinct words accepted in the current level, or in the current Arcade letter set, since
	/// RandomShuffle sets it back to 0 for each new set.
	/// </summary>
	int foundWords = 0;

	/// <summary>
	/// Every accepted word since InitLevel; DisplayHints skips these when building hints, and in
	/// Arcade it is not cleared between letter sets.
	/// </summary>
	List<string> foundWordsList = new List<string>();

	/// <summary>
	/// Level length in seconds. Arcade starts at 30 and each new word adds 15; in classic it is set
	/// to 0 once every word is found, which makes restTime negative and ends the level.
	/// </summary>
	float time;
	/// <summary>
	/// Time.time when the play clock started; changeState sets it again after the fade into the
	/// play screen.
	/// </summary>
	float startTime;
	/// <summary>
	/// Time.time of the last interstitial request made by Update, which repeats every 120 s.
	/// </summary>
	float adTime;
	float restTime;
	float elapsedTime;
	/// <summary>
	/// Zen mode flag; the main menu buttons set it, and in a classic level it shows "Unlimited" and
	/// holds the clock.
	/// </summary>
	public bool GodMode;
	public static MenuState menuState = MenuState.Loading;
	
	/// <summary>
	/// Makes the time-out branch on the play screen fire once, since OnGUI keeps drawing that
	/// screen during the fade-out; changeState clears it on entering the play screen.
	/// </summary>
	bool levelFinished = false;

	/// <summary>
	/// Set when an Arcade run beats BestScore; later OnGUI passes keep showing "New Best!" because
	/// by then the score equals BestScore and is no longer greater.
	/// </summary>
	bool newhigh = false;
	/// <summary>
	/// Set by Update every 120 s and cleared by AdmobFull after it has shown or skipped an
	/// interstitial; the time-out only starts AdmobFull while it is set.
	/// </summary>
	bool adallowed = false;

	/// <summary>
	/// Point thresholds copied from the level in InitLevel; they pick the star on the finished
	/// screen and colour the points label.
	/// </summary>
	int ptsForGold;
	int ptsForSilver;
	int ptsForBronze;

	bool Arcade = false;
	/// <summary>
	/// Sum of the total word counts of the letter sets loaded by SetupLevelcalc.
	/// </summary>
	int Arcadetotal = 0;
	/// <summary>
	/// Words found across all letter sets of one Arcade run; it is the run's score, compared with
	/// BestScore and saved as "high".
	/// </summary>
	int ArcadefoundWords;

	/// <summary>
	/// Best Arcade score, loaded from PlayerPrefs key "high" (0 when absent) and written back when
	/// beaten.
	/// </summary>
	int BestScore;

	/// <summary>
	/// Hint candidates with every second letter masked; DisplayHints searches again only when this
	/// is empty, and picking a level or tapping the finished screen empties it.
	/// </summary>
	List<string> filter = new List<string>();

	int Screenwidthsize = 320;
	int Screenheightsize = 480;

	/// <summary>
	/// Hints left in this level: 3 in classic and Zen, 10 in Arcade.
	/// </summary>
	int Hintsallowed;

	/// <summary>
	/// Percentage of the current level's or letter set's words found, as an integer from 0 to 100.
	/// </summary>
	int foundPercent;
	int percentSum;
	int percentcounter;
	int percent;
	
	/// <summary>
	/// Alpha 0 keeps the overlay invisible until the first fade; Loading then leads to the main
	/// menu once the library and levels are ready.
	/// </summary>
	private void Start() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep; // Keep screen on during gameplay		

		blendInOut = new Texture2D(1, 1); // Black texture for blending in and out

		blendInOut.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		
		blendInOut.Apply();

		BestScore = PlayerPrefs.GetInt("high");

		// Loading screen
		StartCoroutine(Loading()); // Loading function coroutine

		// Full screen ad
		StartCoroutine(AdmobFull()); // Function to do Admob full screen ad when starting game
		
		// Banner ad
		AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_ID", AdMobAndroidAd.BANNER32, AdMobAdPlacement.BOTTOM_CENTER);
		
	}
	
	/// <summary>
	/// Immediate-mode GUI, so every branch rebuilds its controls on each call and a button's block
	/// runs in the call where it is clicked; BlendScene has no case, so during a screen swap only
	/// the overlay is drawn.
	/// </summary>
	private void OnGUI() {	//Drawing Gui	

		// Get levels array
		Levels lvls = levels.GetComponent<Levels>();
		
		switch(menuState) {
			case MenuState.Loading:
			{
				GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height), splashTexture, ScaleMode.StretchToFill); //Loading texture just covers whole screen and stretches
				break;
			}
			case MenuState.MainMenu: // If menu state set to Main Menu
			{
				GUI.skin = menuSkin; // Set GUI skin to custom skin - setup in Editor

				// The font size tracks the shorter screen side divided by 24, so on a 480 x 800
				// screen it is 20. Because the styles live in the skin assets, the sizes are set
				// again only when that value changes.
				if (GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height) / 24)
				{// Adjust font sizes and height, width of sliders depending on screensize
					GUI.skin.button.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.button.wordWrap = true;
					GUI.skin.label.wordWrap = true;
					GUI.skin.box.wordWrap = true;
					GUI.skin.toggle.wordWrap = true;
					GUI.skin.textArea.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.box.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.window.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.toggle.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.label.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.verticalSlider.fixedWidth = Mathf.Min(Screen.width, Screen.height) / 20;
					GUI.skin.verticalSliderThumb.fixedWidth = Mathf.Min(Screen.width, Screen.height) / 20;
					GUI.skin.horizontalSlider.fixedHeight = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.horizontalSliderThumb.fixedHeight = Mathf.Min(Screen.width, Screen.height) / 20;
					GUI.skin.horizontalSliderThumb.fixedWidth = Mathf.Min(Screen.width, Screen.height) / 20;
					GUI.skin.textField.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					// Menu button text uses the shorter side / 20 (24 on a 480-wide screen) and
					// titles / 15 (32).
					customSkin.customStyles[1].fontSize = Mathf.Min(Screen.width, Screen.height)/20;
					customSkin.customStyles[0].fontSize = Mathf.Min(Screen.width, Screen.height)/15;
					customSkin.button.fixedWidth = 0;
					customSkin.button.fixedHeight = 0;
				}

				// Keeps the play clock base current while the menu is shown.
				startTime = Time.time;
				
				if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.35f, Screen.width * 0.5f, Screen.height * 0.1f), "Arcade", customSkin.customStyles[1]))
				{ // Start arcade mode if Arcade button is pressed
					// Arcade uses index 0, so InitLevel resets Level1 and reads its thresholds,
					// while its letters come from the LevelHidden object that RandomShuffle fills.
					selectedLevel = 0;
					Arcade = true;
					GodMode = false;
					EasyAnalytics.Instance.sendView("Arcade");
					InitLevel();
					if (adallowed)
					{
					}
					AdMobAndroid.hideBanner(true);
					NewState(MenuState.PlayScreen);
				}
				if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.45f, Screen.width * 0.5f, Screen.height * 0.1f), "Classic", customSkin.customStyles[1]))
				{ // Change state to LevelSelectScreen if Classic button is pressed
					Arcade = false;
					EasyAnalytics.Instance.sendView("Classic");
					GodMode = false;
					if (adallowed)
					{
					}
					NewState(MenuState.LevelSelectScreen);
				}
				// The Zen button appears only after the finished screen has stored "zen" = 1, once
				// level 30 reaches its bronze threshold.
				if (PlayerPrefs.GetInt("zen") > 0)
				{
					if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.55f, Screen.width * 0.5f, Screen.height * 0.1f), "Zen", customSkin.customStyles[1]))
					{ // Change state to LevelSelectScreen if Zen button is pressed
						Arcade = false;
						// GodMode stays set through level select and into the chosen level, where
						// it pins the clock.
						GodMode = true;
						EasyAnalytics.Instance.sendView("Zen Mode");
						if (adallowed)
						{
						}
						NewState(MenuState.LevelSelectScreen);
					}
				} 
				if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.7f, Screen.width * 0.5f, Screen.height * 0.1f), "Leaderboard", customSkin.customStyles[1]))
				{ // Show leaderboards, or sign in first, if Leaderboard button is pressed
					// Opens the leaderboards when signed in; otherwise this press only starts
					// sign-in, and a later press shows them.
					if (PlayGameServices.isSignedIn())
					{
						PlayGameServices.showLeaderboards();
					}

					else
					{
						PlayGameServices.authenticate();
					}
				}
				if (!Application.isEditor && !Application.isWebPlayer)
				{ // If game is not running in the editor or a browser then show exit game button
					if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.8f, Screen.width * 0.5f, Screen.height * 0.1f), "Exit", customSkin.customStyles[1]))
					{ // Quit if Exit button is pressed
						Application.Quit(); // Quit game
					}
				}
				break;
			}
			case MenuState.LevelSelectScreen: // if menu state set to LevelSelectScreen
			{
				// First level number on this page, so page 2 starts at 19; it grows by one per
				// cell drawn.
				int levelNumber = start * 9 + 1; // Needed to display level number on buttons
				// Split up g.levels.Length by 9 to get array/page count
				// Remove the remainder by doing modulo to get the number of items 
				// in the last array
				// Set start index with start var using above calculated array/page count
				// 1 - 9 = start 0
				// 10 - 18 = start 1
				// 19 - 27 = start 2

				int i = 0, j = 0; // 3 levels per row, 3 rows

				for (int idx = 0; idx < 9; idx++) {
					// Stops at the end of the array on a short last page; with 20 levels, page 2
					// draws levels 19 and 20 and breaks at the third cell.
					if (idx + start * 9 >= lvls.levels.Length)
						break;
					
					// i is the column and j the row of the 3 x 3 grid; every third cell wraps to
					// the next row.
					if(i == 3){
						i = 0;
						j++;
					}

					Texture fileIcon = unlockedTexture;

					switch(lvls.levels[idx + start * 9].levelState) {
						case LevelState.Bronze:
						{
							fileIcon = unlockedBronzeTexture;
							break;
						}
						case LevelState.Silver:
						{
							fileIcon = unlockedSilverTexture;
							break;
						}
						case LevelState.Gold:
						{
							fileIcon = unlockedGoldTexture;
							break;
						}
						case LevelState.Locked:
						{
							fileIcon = lockedTexture;
							break;
						}
					}

					// Levels in the Locked state are drawn as boxes, not buttons, so they cannot be
					// selected.
					if(lvls.levels[idx + start * 9].levelState == LevelState.Locked) {

						// A locked cell shows the unlocked texture with the lock icon drawn over
						// it in the same rectangle.
						GUI.Box(
							new Rect(
								Screen.width * 0.05f + i * Screen.width * 0.3f,
								Screen.height * 0.15f + j * Screen.height * 0.2f,
								Screen.width * 0.3f,
								Screen.height * 0.2f
							),
							unlockedTexture,
							customSkin.button
						);
									
						GUI.Box(
							new Rect(
								Screen.width * 0.05f + i * Screen.width * 0.3f,
								Screen.height * 0.15f + j * Screen.height * 0.2f,
								Screen.width * 0.3f,
								Screen.height * 0.2f
							),
							fileIcon,
							customSkin.button
						);
					} else {	

						if(
							GUI.Button(
								new Rect(
									Screen.width * 0.05f + i * Screen.width * 0.3f,
									Screen.height * 0.15f + j * Screen.height * 0.2f,
									Screen.width * 0.3f,
									Screen.height * 0.2f
								),
								string.Empty,
								customSkin.button
							)
						)
						{

							// levelNumber - 1 equals idx + start * 9, the zero-based array index
							// of this cell.
							selectedLevel = levelNumber - 1;

							EasyAnalytics.Instance.sendView("Level " + (levelNumber));
							
							if (PlayGameServices.isSignedIn())
							{
								// The level number itself is sent as the score, so the board
								// records how far the player has gone.
								PlayGameServices.submitScore("YOUR_LEVEL_LEADERBOARD_ID", levelNumber);
							}
							
							// Emptying filter makes the first hint in the new level search its
							// words again.
							filter.Clear();

							InitLevel();
							AdMobAndroid.hideBanner(true);
							NewState(MenuState.PlayScreen);
						}
							
						// The icon is drawn over the blank button after it, so the button still
						// takes the click.
						GUI.DrawTexture(
							new Rect(
								Screen.width * 0.05f + i * Screen.width * 0.3f,
								Screen.height * 0.15f + j * Screen.height * 0.2f,
								Screen.width * 0.3f,
								Screen.height * 0.2f
							),
							fileIcon
						);	
					}

					GUI.skin = basicSkin;

					// These basicSkin settings carry over to the next cells until the skin
					// switches back to menuSkin after the loop.
					GUI.skin.label.fontSize = Mathf.Min(Screen.width, Screen.height) / 20;
					GUI.contentColor = Color.black;
					GUI.skin.label.alignment = TextAnchor.UpperCenter;

					GUI.Label(
						new Rect(
							Screen.width * 0.05f + i * Screen.width * 0.3f,
							Screen.height * 0.15f + j * Screen.height * 0.2f + Screen.height * 0.06f,
							Screen.width * 0.3f,
							Screen.height * 0.2f
						),
						levelNumber.ToString()
					);
					
					GUI.contentColor = Color.white;
					// White label under the number shows the level's stored points from GetPoints.
					GUI.Label(
						new Rect(
							Screen.width * 0.05f + i * Screen.width * 0.3f,
							Screen.height * 0.15f + j * Screen.height * 0.2f + Screen.height * 0.15f,
							Screen.width * 0.3f,
							Screen.height * 0.2f
						),
						lvls.levels[idx + start * 9].GetPoints().ToString()
					);	
					levelNumber++;
					i++;
				}

				GUI.skin = menuSkin;

				// Counts the full pages of 9. "Next" shows while levels follow the current page.
				int arrayCount = ((lvls.levels.Length - lvls.levels.Length % 9) / 9);
				if (arrayCount > 0) {

					// Next shows while a level follows this page: on page 1 of 20 levels, 18 < 20
					// shows it, and on page 2, 27 < 20 hides it.
					if ((start + 1) * 9 < lvls.levels.Length) {

						if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "Next", customSkin.customStyles[1])) { // next level
							start = start + 1;
						}
					}
					
					if (start > 0) {
						
						if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "Prev", customSkin.customStyles[1])) {
							start = start - 1;
						}
					}
				}
				
				if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "Back", customSkin.customStyles[1])) {
					NewState(MenuState.MainMenu);
				}
				break;
			}
			case MenuState.PlayScreen: // if menu state set to PlayScreen
			{	
				// restTime is what remains of the level time after elapsedTime. For example, time
				// 120 and 45 s elapsed leave restTime 75, shown as "01:15".
				elapsedTime = Time.time - startTime;
				restTime = time - elapsedTime;

				if (!Arcade)
				{
					if (GodMode == true && time > 0f)
					{
						// Zen mode pins the remaining time at 500 s until every word is found, so
						// the level never ends on time.
						restTime = 500;
					}
				}	
				
				// Truncating casts split the seconds: a restTime of 75.9 gives min 1 and sec 15,
				// shown "01:15".
				int min = (int)(restTime / 60);
				int sec = (int)(restTime % 60);
				string sec2string = string.Format("{0:00}:{1:00}", min, sec);				

				GUI.skin = customSkin; // Set GUI skin to custom skin - setup in Editor

				// Same size rule as the main menu, applied to customSkin.
				if (GUI.skin.button.fontSize != Mathf.Min(Screen.width, Screen.height) / 24)
				{// Adjust font sizes and height, width of sliders depending on screensize
					GUI.skin.button.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.button.wordWrap = true;
					GUI.skin.label.wordWrap = true;
					GUI.skin.box.wordWrap = true;
					GUI.skin.toggle.wordWrap = true;
					GUI.skin.textArea.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.box.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.window.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.toggle.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.label.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.verticalSlider.fixedWidth = Mathf.Min(Screen.width, Screen.height) / 20;
					GUI.skin.verticalSliderThumb.fixedWidth = Mathf.Min(Screen.width, Screen.height) / 20;
					GUI.skin.horizontalSlider.fixedHeight = Mathf.Min(Screen.width, Screen.height) / 24;
					GUI.skin.horizontalSliderThumb.fixedHeight = Mathf.Min(Screen.width, Screen.height) / 20;
					GUI.skin.horizontalSliderThumb.fixedWidth = Mathf.Min(Screen.width, Screen.height) / 20;
					GUI.skin.textField.fontSize = Mathf.Min(Screen.width, Screen.height) / 24;
				}

				// Both messages share the band under the word columns, the error on the left and
				// the hint to its right.
				GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.45f, Screen.width * 0.5f, Screen.height * 0.05f), ErrorMsg);
				GUI.Label(new Rect(Screen.width * 0.5f, Screen.height * 0.45f, Screen.width * 0.3f, Screen.height * 0.05f), hintLetters);
				if (!Arcade)
				{
					// Guards the division when the level has no words; 7 of 20 found gives (7 /
					// 20) * 100 = 35.
					if (lvls.levels[selectedLevel].GetTotalWordCount() != 0)
					{
						foundPercent = (int)(((float)foundWords / (float)lvls.levels[selectedLevel].GetTotalWordCount()) * 100);
					}
					GUI.skin.label.alignment = TextAnchor.MiddleLeft;
					
					// The points label turns green once the bronze threshold is met, and GUI.color
					// is reset right after.
					if (lvls.levels[selectedLevel].GetCurrentPoints() >= ptsForBronze)
					{	
						GUI.color = Color.green;
					}
					
					GUI.Label(new Rect(Screen.width * 0.05f, 0f, Screen.width * 0.3f, Screen.height * 0.05f), "Pts: " + lvls.levels[selectedLevel].GetCurrentPoints().ToString() + "/" + ptsForBronze);
					GUI.color = Color.white;
					GUI.skin.label.alignment = TextAnchor.MiddleCenter;
					
					GUI.Label(new Rect(Screen.width * 0.3f, 0f, Screen.width * 0.3f, Screen.height * 0.05f), "" + foundPercent + "%" + "  " + foundWords + "/" + lvls.levels[selectedLevel].GetTotalWordCount().ToString());
					GUI.skin.label.alignment = TextAnchor.MiddleCenter;
					GUI.skin.label.alignment = TextAnchor.MiddleRight;
					
					// Under 15 seconds the clock label is drawn in red.
					if (restTime < 15f)
					{	
						GUI.color = Color.red;
					}
					
					if (!GodMode)
					{
						GUI.Label(new Rect(Screen.width * 0.7f, 0f, Screen.width * 0.2f, Screen.height * 0.05f), "" + sec2string);
					}	
					
					if (GodMode)
					{
						GUI.Label(new Rect(Screen.width * 0.7f, 0f, Screen.width * 0.2f, Screen.height * 0.05f), "Unlimited");
					}
					GUI.color = Color.white;
				}	
				
				if (Arcade)
				{	
					if (lvls.arcades.GetTotalWordCount() != 0)
					{	
						foundPercent = (int)(((float)foundWords / (float)lvls.arcades.GetTotalWordCount()) * 100);
					}	
					if (percentSum != 0)
					{	
						// Average of the per-letter-set percentages collected by RandomShuffle,
						// using integer division. For example, percentSum 150 over 3 sets gives
						// 50. percentcounter is always at least 1 by the time percentSum is
						// nonzero, because both grow in the same call.
						percent = percentSum/percentcounter;
					}	
					
					GUI.skin.label.alignment = TextAnchor.MiddleLeft;
					GUI.Label(new Rect(Screen.width * 0.05f, 0f, Screen.width * 0.3f, Screen.height * 0.05f), "Total: " + ArcadefoundWords);
					GUI.skin.label.alignment = TextAnchor.MiddleCenter;
					GUI.Label(new Rect(Screen.width * 0.4f, 0f, Screen.width * 0.2f, Screen.height * 0.05f), "" + foundWords + "/" + lvls.arcades.GetTotalWordCount().ToString());
					GUI.skin.label.alignment = TextAnchor.MiddleCenter;
					GUI.skin.label.alignment = TextAnchor.MiddleRight;
					
					if (restTime < 15f)
					{	
						GUI.color = Color.red;
					}	
					
					GUI.Label(new Rect(Screen.width * 0.7f, 0f, Screen.width * 0.2f, Screen.height * 0.05f), "" + sec2string);
					GUI.color = Color.white;
					
					if (BestScore > 0)
					{
						GUI.skin.label.alignment = TextAnchor.MiddleLeft;
						GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.45f, Screen.width * 0.5f, Screen.height * 0.05f), "Best: " + BestScore);
					}	
				}
				
				// Finding every word in the current set draws a new set at once; RandomShuffle
				// zeroes foundWords, so this does not fire again on the next call.
				if ((Arcade) && (foundWords != 0) && (foundWords == lvls.arcades.GetTotalWordCount()))
				{	
					RandomShuffle();
				}	

				if ((!Arcade) && (foundWords != 0) && (foundWords == lvls.levels[selectedLevel].GetTotalWordCount()))
				{
					// With time 0, the next pass computes a negative restTime and the time-out
					// branch below finishes the level.
					time = 0f;
				}

				// restTime stays negative on every call during the fade-out, so levelFinished
				// keeps this from starting more coroutines and transitions.
				if (!levelFinished && restTime < 0f)
				{
					hintLetters = string.Empty;
					ErrorMsg = string.Empty;
					StartCoroutine(ResetLetters());
					if (adallowed)
					{
						StartCoroutine(AdmobFull());
					}
					// hideBanner(false) brings the banner back for the finished screen; it was
					// hidden when play started.
					AdMobAndroid.hideBanner(false);
					levelFinished = true;
					NewState(MenuState.FinishedScreen);
				}

				GUI.skin.label.alignment = TextAnchor.UpperLeft;

				GUI.Box(
					new Rect(
						Screen.width * 0.05f,
						Screen.height * 0.05f,
						Screen.width * 0.9f,
						Screen.height * 0.4f
					),
					string.Empty,
					customSkin.customStyles[4]
				);

				// Inside the group, rectangles are relative to the box drawn above, and the four
				// scroll columns of 0.2 screen width sit side by side for 3-, 4-, 5- and 6-letter
				// words.
				GUI.BeginGroup(
					new Rect(
						Screen.width * 0.05f,
						Screen.height * 0.05f,
						Screen.width * 0.9f,
						Screen.height * 0.4f
					)
				);
					GUILayout.BeginHorizontal();
						scroll3LetterWordsPosition = 
							GUILayout.BeginScrollView(
								scroll3LetterWordsPosition,
								GUILayout.Width(Screen.width * 0.2f),
								GUILayout.Height(Screen.height * 0.4f)
							);
							GUILayout.Label(string.Join("\n", found3LetterWords.ToArray()));
						GUILayout.EndScrollView();
						scroll4LetterWordsPosition = 
							GUILayout.BeginScrollView(
								scroll4LetterWordsPosition,
								GUILayout.Width(Screen.width * 0.2f),
								GUILayout.Height(Screen.height * 0.4f)
							);
							GUILayout.Label(string.Join("\n", found4LetterWords.ToArray()));
						GUILayout.EndScrollView();
						scroll5LetterWordsPosition = 
							GUILayout.BeginScrollView(
								scroll5LetterWordsPosition,
								GUILayout.Width(Screen.width * 0.2f),
								GUILayout.Height(Screen.height * 0.4f)
							);
							GUILayout.Label(string.Join("\n", found5LetterWords.ToArray()));
						GUILayout.EndScrollView();
						scroll6LetterWordsPosition = 
							GUILayout.BeginScrollView(
								scroll6LetterWordsPosition,
								GUILayout.Width(Screen.width * 0.2f),
								GUILayout.Height(Screen.height * 0.4f)
							);
							GUILayout.Label(string.Join("\n", found6LetterWords.ToArray()));
						GUILayout.EndScrollView();

					GUILayout.EndHorizontal();
				// Setting GUI.skin to null falls back to Unity's default skin before the group is
				// closed.
				GUI.skin = null;
				GUI.EndGroup();
				
				// Restores the button font size that the menu sizing also uses, in case it
				// changed.
				if (customSkin.customStyles[1].fontSize != Mathf.Min(Screen.width, Screen.height) / 20)
				{
					customSkin.customStyles[1].fontSize = Mathf.Min(Screen.width, Screen.height)/20;
				}
				
				if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.8f, Screen.width * 0.25f, Screen.height * 0.07f), "Clear", customSkin.customStyles[1])) 
				{
					if (!isCurrentlyMoving)
					{
						StartCoroutine(ResetLetters());
					}
				}

				// Classic and Zen put Shuffle at the lower right; Arcade moves it down to make
				// room for Generate.
				if (!Arcade)
				{
					if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.07f), "Shuffle", customSkin.customStyles[1])) 
					{
						if (!isCurrentlyMoving)
						{
							Shuffle();
						}
					}
				}	
				if (Arcade)
				{
					if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.9f, Screen.width * 0.4f, Screen.height * 0.07f), "Shuffle", customSkin.customStyles[1])) 
					{
						if (!isCurrentlyMoving)
						{
							Shuffle();
						}
					}
					if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.8f, Screen.width * 0.25f, Screen.height * 0.07f), "Generate", customSkin.customStyles[1])) 
					{
						// Generate draws a new letter set; RandomShuffle banks the current set's
						// percentage before resetting its word count.
						RandomShuffle();
					}
				}
				
				if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.8f, Screen.width * 0.4f, Screen.height * 0.1f), "Submit", customSkin.customStyles[1])) 
				{
					if (!isCurrentlyMoving)
					{
						SubmitWord();
					}
				}

				if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.9f, Screen.width * 0.25f, Screen.height * 0.07f), "Hints(" + Hintsallowed + ")", customSkin.customStyles[1])) 
				{	
					// The counter only drops when a hint is started; at 0 the button does nothing.
					if (Hintsallowed > 0)
					{	
						StartCoroutine(DisplayHints());
						Hintsallowed--;
					}
				}

				break;
			}
			case MenuState.FinishedScreen: // if menu state set to FinishedScreen
			{
				// Runs on every OnGUI call while this screen shows, so the texts and star are
				// rewritten each time from current state.
				TextMesh[] textMeshChildren = finished.GetComponentsInChildren<TextMesh>();

				if (!Arcade)
				{	
					int ptsForCalc = lvls.levels[selectedLevel].GetCurrentPoints();
					foreach (TextMesh textMesh in textMeshChildren) {
						
						if(textMesh.name == "pointsText"){
							textMesh.text = "Points " + lvls.levels[selectedLevel].GetCurrentPoints().ToString();
						} else if(textMesh.name == "highscoreText"){
							textMesh.text = "Highscore " + lvls.levels[selectedLevel].GetPoints().ToString();
						} else if(textMesh.name == "wordsFoundText"){
							textMesh.text = "Words " + foundWords + "/" + lvls.levels[selectedLevel].GetTotalWordCount().ToString();
						} else if(textMesh.name == "finishedText"){
							textMesh.text = "Level Finished!";
						} else if(textMesh.name == "tapText"){
							// Index 29 is level 30; reaching its bronze threshold stores "zen" =
							// 1, which unlocks the Zen button on the main menu.
							if (selectedLevel != 29)
							{	
								textMesh.text = "Tap to Continue";
							}	
							if ((selectedLevel == 29) && (ptsForCalc >= ptsForBronze))
							{	
								PlayerPrefs.SetInt("zen", 1);
								textMesh.text = "Zen Mode Unlocked";
							}	
						}
					}

					SpriteRenderer unlockedStar = finished.transform.FindChild("unlockedStar").GetComponent<SpriteRenderer>();
				
					Sprite newStar = noneUnlockedTexture;
				
					// The highest threshold met wins: with gold 300, silver 200 and bronze 100, a
					// score of 250 gets the silver star, and below 100 the empty one.
					if(ptsForCalc >= ptsForGold) {
						newStar = goldUnlockedTexture;
					}
					else if(ptsForCalc >= ptsForSilver){
						newStar = silverUnlockedTexture;
					}
					else if(ptsForCalc >= ptsForBronze){
						newStar = bronzeUnlockedTexture;
					}
					
					unlockedStar.sprite = newStar;
				}

				if (Arcade)
				{
					foreach (TextMesh textMesh in textMeshChildren) 
					{
						if(textMesh.name == "pointsText")
						{
							textMesh.text = "Words: " + ArcadefoundWords;
						} else if(textMesh.name == "highscoreText"){
							textMesh.text = "Percent: " + foundPercent + "%";
						} else if(textMesh.name == "wordsFoundText"){

							// The first call that sees a higher score saves it and submits it, and
							// newhigh keeps "New Best!" on screen for the later calls.
							if (ArcadefoundWords > BestScore) 
							// If current score is greater than best score then 
							// best score is set to current score and saved
							{	
								newhigh = true;
								BestScore = ArcadefoundWords;
								PlayerPrefs.SetInt("high", BestScore);

								if (PlayGameServices.isSignedIn())
								{
									PlayGameServices.submitScore("YOUR_ARCADE_LEADERBOARD_ID", BestScore);
								}
							}

							if (newhigh)
							// if newhigh = true then write New Best on finished screen
							{	
								textMesh.text = "New Best!";
							}

							else
							// else write Best: bestscore on finished screen
							{
								textMesh.text = "Best: " + BestScore;
							}

						} else if(textMesh.name == "finishedText"){
							textMesh.text = "Out of Time!";
						} else if(textMesh.name == "tapText"){
							textMesh.text = "Restart";
						}
					}

					SpriteRenderer unlockedStar = finished.transform.FindChild("unlockedStar").GetComponent<SpriteRenderer>();
				
					Sprite newStar = noneUnlockedTexture;
				
					// In Arcade the gold star stands for a new best and the empty one for anything
					// else.
					if(newhigh) {
						newStar = goldUnlockedTexture;
					}

					unlockedStar.sprite = newStar;

				}

				break;
			}
		}
		
		// Drawing the overlay last, at depth 0, lays it over every control of the current screen.
		GUI.depth = 0;
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height), blendInOut, ScaleMode.StretchToFill); // Blend in and out texture switch between transparent and visible
	}

	private void ToggleVolume() {
		
		// Only exact 0 counts as muted; any other volume is set to 0.
		if(AudioListener.volume == 0f) {
			AudioListener.volume = 1f;
		} else {
			AudioListener.volume = 0f;
		}
	}

	/// <summary>
	/// Passes 3 as the fade rate, so each half of the fade takes about a third of a second.
	/// </summary>
	void NewState(MenuState newState) {
		StartCoroutine(changeState(newState, 3.0f));
	}

	void SubmitWord() {

		// Unknown words only show the error message; either way the letters go back home at the
		// end.
		if (WordLibrary.library.Contains(targetLetters))
		{
			int ptsForCalc = 0;
			hintLetters = string.Empty;
			
			// Every library word goes into foundWordsList, including lengths outside 3 to 6, which
			// no column or count takes.
			if (foundWordsList.Contains(targetLetters) == false)
			{
				foundWordsList.Add(targetLetters);
			}

			switch (targetLetters.Length)
			{
				case 3:
				{
					// A word already in its column adds no count, time or points.
					if (!found3LetterWords.Contains(targetLetters))
					{
						found3LetterWords.Add(targetLetters);

						if (!Arcade)
						{
							// In Arcade ptsForCalc stays 0, and each new word adds one to the run
							// score and 15 seconds to the clock.
							ptsForCalc = CalcPoints(targetLetters);
						}

						if (Arcade)
						{
							ArcadefoundWords++;
							time += 15;
						}

						foundWords++;
					}
					break;
				}
				case 4:
				{
					if (!found4LetterWords.Contains(targetLetters))
					{
						found4LetterWords.Add(targetLetters);
						
						if (!Arcade)
						{
							ptsForCalc = CalcPoints(targetLetters);
						}

						if (Arcade)
						{
							ArcadefoundWords++;
							time += 15;
						}

						foundWords++;
					}
					break;
				}
				case 5:
				{
					if (!found5LetterWords.Contains(targetLetters))
					{
						found5LetterWords.Add(targetLetters);	
						
						if (!Arcade)
						{
							ptsForCalc = CalcPoints(targetLetters);
						}

						if (Arcade)
						{
							ArcadefoundWords++;
							time += 15;
						}

						foundWords++;
					}
					break;
				}
				case 6:
				{
					if (!found6LetterWords.Contains(targetLetters))
					{
						found6LetterWords.Add(targetLetters);
						
						if (!Arcade)
						{
							ptsForCalc = CalcPoints(targetLetters);
						}

						if (Arcade)
						{
							ArcadefoundWords++;
							time += 15;
						}

						foundWords++;
					}
					break;
				}
			}

			// Points go to the scene object for the selected level, Level1 in Arcade; ptsForCalc
			// is 0 for a repeated word or in Arcade.
			GameObject.Find("Levels").transform.FindChild("Level" + (selectedLevel + 1)).GetComponent<Level>().UpdateLevelPoints(ptsForCalc);
		}
		else
		{
			StartCoroutine(NotInWordsPool());
		}
		
		// An infinite y is clamped by the scroll view to its end, so each column shows its newest
		// entries.
		scroll3LetterWordsPosition.y = float.PositiveInfinity;
		scroll4LetterWordsPosition.y = float.PositiveInfinity;
		scroll5LetterWordsPosition.y = float.PositiveInfinity;
		scroll6LetterWordsPosition.y = float.PositiveInfinity;

		StartCoroutine(ResetLetters());
	}

	/// <summary>
	/// Sums each letter's LetterValues entry, found by parsing the letter as an enum member name,
	/// and multiplies by the word length; letters worth 1, 1 and 2 give (1 + 1 + 2) * 3 = 12.
	/// Enum.Parse throws if a character is not a member name.
	/// </summary>
	int CalcPoints(string word) {
		
		int WordValue = 0;

		foreach (char c in word)
		{
			WordValue += (int)System.Enum.Parse(typeof(LetterValues), c.ToString());
		}
		
		WordValue = WordValue * word.Length;

		return WordValue;
	}

	/// <summary>
	/// The letters glide home while the level's letter string is reordered, and SetupLevel relabels
	/// the six letter objects from the new order; ResetLetters also runs SetupLevel once it
	/// finishes.
	/// </summary>
	void Shuffle() {
		
		Level level = GameObject.Find("Levels").transform.FindChild("Level" + (selectedLevel + 1)).GetComponent<Level>();
			if (Arcade)
			{
				level = GameObject.Find("Levels").transform.FindChild("LevelHidden").GetComponent<Level>();
			}
		
		StartCoroutine(ResetLetters());
		level.letters = level.letters.Shuffle();
		StartCoroutine(SetupLevel());
	}	

	/// <summary>
	/// Starts a new arcade letter set. Before foundWords is cleared, the current set's percentage
	/// is banked into percentSum and percentcounter for the average shown on the play screen.
	/// </summary>
	void RandomShuffle() {
		
		Level level = GameObject.Find("Levels").transform.FindChild("LevelHidden").GetComponent<Level>();

		// Zeroing foundWords keeps the all-found check on the play screen from drawing another set
		// on the next call.
		foundWords = 0;
		hintLetters = string.Empty;
		percentSum = percentSum + foundPercent;
		percentcounter++;

		// The letters are sent home, LevelHidden gets a new letter string, and the six objects are
		// relabelled from it.
		StartCoroutine(ResetLetters());
		level.letters = level.letters.bestshuffle();
		StartCoroutine(SetupLevel());
		// Called after the letters change, since the word counts belong to the letter string.
		level.GetWordCounts();
	}

	/// <summary>
	/// Resets all per-level state before the play screen is entered; both the level-select button
	/// and the main menu's Arcade button call it before NewState.
	/// </summary>
	void InitLevel() {
		
		scroll3LetterWordsPosition = Vector2.zero;
		scroll4LetterWordsPosition = Vector2.zero;
		scroll5LetterWordsPosition = Vector2.zero;
		scroll6LetterWordsPosition = Vector2.zero;

		found3LetterWords = new List<string>();
		found4LetterWords = new List<string>();
		found5LetterWords = new List<string>();
		found6LetterWords = new List<string>();

		foundWordsList.Clear();
		
		foundWords = 0;

		ArcadefoundWords = 0;

		hintLetters = string.Empty;
		ErrorMsg = string.Empty;

		Hintsallowed = 3;
		if (Arcade)
		{
			Hintsallowed = 10;
		}

		// The numbered level gives the time and thresholds; Arcade uses Level1 here and then
		// replaces the time with its own 30 s.
		Level level = GameObject.Find("Levels").transform.FindChild("Level" + (selectedLevel + 1)).GetComponent<Level>();
		level.Reset();
		
		time = level.timeInSeconds; //Get Level Time
		startTime = Time.time;
		
		if (Arcade)
		{
			time = 30;
		}

		ptsForGold = level.GetPointsRequiredForGold();
		ptsForSilver = level.GetPointsRequiredForSilver();
		ptsForBronze = level.GetPointsRequiredForBronze();

		StartCoroutine(SetupLevel());
		
		// Letters are only sent home when no animation runs, so two animations never move them at
		// once.
		if (!isCurrentlyMoving)
		{
			StartCoroutine(ResetLetters());
		}
		
		newhigh = false;
		if (Arcade)
		{
			// Arcade then draws its first letter set on LevelHidden.
			RandomShuffle();
		}
	}

	/// <summary>
	/// Labels letter1 to letter6 from the level's first six letters and records their home slots,
	/// one letter per frame; the level string needs at least six characters. Colliders are
	/// re-enabled here because MoveLetter turns each placed letter's collider off.
	/// </summary>
	IEnumerator SetupLevel() {

		Level level = GameObject.Find("Levels").transform.FindChild("Level" + (selectedLevel + 1)).GetComponent<Level>();
			if (Arcade)
			{
				level = GameObject.Find("Levels").transform.FindChild("LevelHidden").GetComponent<Level>();
			}
		
		// A new array is made on each call, so ResetLetters reads the slots as filled so far.
		tempPositions = new Vector3[6];
		targetLetters = string.Empty;
		
		for (int i = 0; i < 6; i++) {
			letterParent.transform.FindChild("letter" + (i + 1)).GetComponent<TextMesh>().text = level.letters[i].ToString().ToUpper();
			tempPositions[i] = sourceParent.transform.FindChild("sourceBox" + (i + 1)).position;
			letterParent.transform.FindChild("letter" + (i + 1)).collider.enabled = true;
			yield return null;
		}
		
		yield return 0;
	}

	/// <summary>
	/// Same as SetupLevel, but always for the numbered level and never LevelHidden.
	/// </summary>
	IEnumerator SetupLevelArcade() {

		Level level = GameObject.Find("Levels").transform.FindChild("Level" + (selectedLevel + 1)).GetComponent<Level>();
			
		tempPositions = new Vector3[6];
		targetLetters = string.Empty;
		
		for (int i = 0; i < 6; i++) {
			letterParent.transform.FindChild("letter" + (i + 1)).GetComponent<TextMesh>().text = level.letters[i].ToString().ToUpper();
			tempPositions[i] = sourceParent.transform.FindChild("sourceBox" + (i + 1)).position;
			letterParent.transform.FindChild("letter" + (i + 1)).collider.enabled = true;
			yield return null;
		}

		yield return 0;
	}

	

	IEnumerator DisplayHints() {
		
		// Words are only gathered when no candidates are cached: the level's counts are refreshed
		// and a three-second wait follows while "Searching..." shows.
		if(filter.Count == 0){

			hintLetters = "Searching...";

			Level level = GameObject.Find("Levels").transform.FindChild("Level" + (selectedLevel + 1)).GetComponent<Level>();
			if (Arcade)
			{
				level = GameObject.Find("Levels").transform.FindChild("LevelHidden").GetComponent<Level>();
			}
			level.RefreshWordCounts();

			// Yielding an object that is not a yield instruction waits one frame.
			yield return level;
				
			yield return new WaitForSeconds(3f);

		}

		// Hints come from a static list on Level rather than from the level object itself.
		var words = Level.Hints;
			
		filter.Clear();
			
		foreach (string item in words){

			if(!foundWordsList.Contains(item)){
				// StartCoroutine runs each RemoveInbetweenHints up to its yield right away, so
				// filter is filled before the count check below.
				StartCoroutine(RemoveInbetweenHints(item.ToCharArray()));
			}
		}

		yield return words;

		if (filter.Count > 0)
		{
			// Range with two ints excludes the upper bound, so index is always a valid position in
			// filter.
			int index = UnityEngine.Random.Range(0, filter.Count);
			Debug.Log("Random " + filter[index].ToString());
			hintLetters = "Hint: " + filter[index];
		}
		
	}

	/// <summary>
	/// Shows how many words the current level or letter set has, then clears the message after two
	/// seconds.
	/// </summary>
	IEnumerator NotInWordsPool() {

		hintLetters = string.Empty;

		Levels lvls = levels.GetComponent<Levels>();
		if (!Arcade)
		{
			ErrorMsg = "Not found in " + lvls.levels[selectedLevel].GetTotalWordCount().ToString() + " words";
		}

		if (Arcade)
		{
			ErrorMsg = "Not found in " + lvls.arcades.GetTotalWordCount().ToString() + " words";
		}

		
		yield return new WaitForSeconds(2f);

		ErrorMsg = string.Empty;
	}

	IEnumerator RemoveInbetweenHints(char[] hints) {

		// Masks every odd index, so "STREAM" becomes "S*R*A*" and "CAT" becomes "C*T"; the array
		// is changed in place before it is turned into a string.
		for (int i = 1; i < hints.Length; i = i + 2)
		{
			hints[i] = '*';
		}

		filter.Add(new string(hints));

		yield return filter;
	}






	/// <summary>
	/// Like SetupLevel on LevelHidden, and it then adds that set's total word count to Arcadetotal.
	/// </summary>
	IEnumerator SetupLevelcalc() {

		Level level = GameObject.Find("Levels").transform.FindChild("LevelHidden").GetComponent<Level>();
			
		
		tempPositions = new Vector3[6];
		targetLetters = string.Empty;
		
		for (int i = 0; i < 6; i++) {
			letterParent.transform.FindChild("letter" + (i + 1)).GetComponent<TextMesh>().text = level.letters[i].ToString().ToUpper();
			tempPositions[i] = sourceParent.transform.FindChild("sourceBox" + (i + 1)).position;
			letterParent.transform.FindChild("letter" + (i + 1)).collider.enabled = true;
			yield return null;
		}

		Arcadetotal = Arcadetotal + level.GetTotalWordCount();

		yield return 0;
	}	

	/// <summary>
	/// The time parameter is a rate: alpha rises by deltaTime * time per frame, so with 3 the
	/// screen is black after about 0.33 s, holds 0.25 s as BlendScene, and clears in another 0.33
	/// s.
	/// </summary>
	IEnumerator changeState(MenuState newState, float time) {

		float alpha = 0f;					
		while(alpha < 1f) {
			alpha += Time.deltaTime * time;
			blendInOut.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, alpha));
			blendInOut.Apply();
			yield return null;
		}
		
		// During BlendScene, Update deactivates both play and finished objects and OnGUI draws
		// only the overlay, so the swap happens out of sight.
		menuState = MenuState.BlendScene;

		yield return new WaitForSeconds(0.25f);

		// The background gets a new colour while the screen is covered.
		GameObject.Find("Background").GetComponentInChildren<RandomColor>().SetColor();
		
		// The new screen is set before the fade-out, so it is what appears as the overlay clears.
		menuState = newState;
		
		while(alpha > 0f) {
			alpha -= Time.deltaTime * time;
			blendInOut.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, alpha));
			blendInOut.Apply();
			yield return null;
		}

		// The play timer restarts only after the fade-out ends, so the fade is not counted against
		// the level time. Until then OnGUI uses the startTime set by InitLevel.
		if(newState == MenuState.PlayScreen){
			levelFinished = false;
			startTime = Time.time;
		}
		
		yield return 0;
	}
	
	private void LetterClick() {
		
		if (menuState != MenuState.PlayScreen)
		{
			return;
		}

		// Acts only on a frame with no animation running and no acted-on frame just before; a miss
		// still sets touching.
		if ((Input.GetMouseButtonDown(0) || Input.touchCount > 0) && !touching && !isCurrentlyMoving) {
				
			RaycastHit hit;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit)) {
				
				// Only colliders whose name contains "letter" start a move.
				if (hit.collider.name.Contains("letter")) {
					
					StartCoroutine(MoveLetter(hit.transform));
					
				}
			}

			touching = true;
			
		}else{
			
			touching = false;
			
		}
	}
	
	IEnumerator MoveLetter(Transform transform) {

		isCurrentlyMoving = true;
		float t = 0f;
		int target = 1;

		// The next free slot is one past the letters already placed, so with "CA" placed the
		// letter goes to targetBox3; the loop waits a frame per letter.
		foreach (var c in targetLetters)
		{
			if (c != '\0'){
				target++;
			}

			yield return null;
		}
				
		// Turning the collider off keeps a placed letter from being clicked again until SetupLevel
		// enables it.
		transform.collider.enabled = false;
		
		Vector3 startPosition = transform.position;
		
		Vector3 endPosition = targetParent.transform.FindChild("targetBox" + target).position;

		// t can pass 1 on the last step; Lerp clamps t, so the letter ends exactly on the box.
		while(t < 1f) {
			
			t += Time.deltaTime * moveSpeed;
			
			transform.position = Vector3.Lerp (startPosition, endPosition, t);
			
			yield return null;
		}

		// The letter is added to targetLetters only once it has arrived, so a Submit during the
		// move cannot see it.
		targetLetters += transform.GetComponent<TextMesh>().text;
		
		isCurrentlyMoving = false;
		
		yield return 0;
	}
	
	/// <summary>
	/// Returns the six letters home one after another, each move taking several frames, then
	/// relabels them with SetupLevel.
	/// </summary>
	IEnumerator ResetLetters() {
		
		isCurrentlyMoving = true;
		for (int i = 0; i < 6; i++) {
			float t = 0f;
			Vector3 startPosition = letterParent.transform.FindChild("letter" + (i + 1)).position;
			Vector3 endPosition = tempPositions[i];
			
			while(t < 1f) {
				t += Time.deltaTime * moveSpeed;
				letterParent.transform.FindChild("letter" + (i + 1)).position = Vector3.Lerp (startPosition, endPosition, t);

				yield return null;
			}
			
			yield return null;
		}
		
		StartCoroutine(SetupLevel());
		// The flag clears while SetupLevel is still relabelling over its next frames.
		isCurrentlyMoving = false;
		
		yield return 0;
	}

	/// <summary>
	/// Same return animation, but it ends in SetupLevelcalc, which also adds the set's word count
	/// to Arcadetotal.
	/// </summary>
	IEnumerator ResetLetterscalc() {
		
		isCurrentlyMoving = true;
		for (int i = 0; i < 6; i++) {
			float t = 0f;
			Vector3 startPosition = letterParent.transform.FindChild("letter" + (i + 1)).position;
			Vector3 endPosition = tempPositions[i];
			
			while(t < 1f) {
				t += Time.deltaTime * moveSpeed;
				letterParent.transform.FindChild("letter" + (i + 1)).position = Vector3.Lerp (startPosition, endPosition, t);

				yield return null;
			}
			
			yield return null;
		}
		
		StartCoroutine(SetupLevelcalc());
		isCurrentlyMoving = false;
		
		yield return 0;
	}

	/// <summary>
	/// Requests an interstitial, gives it three seconds to load, and shows it only if it is ready
	/// by then.
	/// </summary>
	IEnumerator AdmobFull() {
		

		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		
		yield return new WaitForSeconds(3.0f);

		if (AdMobAndroid.isInterstitalReady())
		{	
			AdMobAndroid.displayInterstital();
		}

		adallowed = false;
	}

	/// <summary>
	/// Holds the splash screen until the word library is loaded and every active Level object has
	/// finished counting its words, then fades to the main menu.
	/// </summary>
	IEnumerator Loading() {

		menuState = MenuState.Loading;

		while (WordLibrary.isLoadingLibrary){ // Wait until the word library is loaded
			yield return null;
		}

		foreach(Level lvl in GameObject.FindObjectsOfType(typeof(Level))){ // For each Level object
			while(lvl.loading){ // While the level objects are still retrieving the amount of possible words
				yield return null; // Keep waiting
			}

			yield return null;
		}
		NewState(MenuState.MainMenu);
	}
	
	/// <summary>
	/// Any tap on the finished screen leaves it: classic and Zen return to level select with the
	/// banner shown, and Arcade starts a new run at once.
	/// </summary>
	private void TapScreen() {
		
		if (menuState != MenuState.FinishedScreen)
		{
			return;
		}

		if ((Input.GetMouseButtonDown(0) || Input.touchCount > 0) && !touching) {
				
			filter.Clear();

			if (PlayGameServices.isSignedIn())
			{
				// BestScore goes to the Arcade leaderboard on every tap, in either mode.
				PlayGameServices.submitScore("YOUR_ARCADE_LEADERBOARD_ID", BestScore);
			}

			StartCoroutine(ResetLetters());

			if (!Arcade)
			{	
				AdMobAndroid.hideBanner(false);
				NewState(MenuState.LevelSelectScreen);
			}	
			else if (Arcade)
			{
				AdMobAndroid.hideBanner(true);
				newhigh = false;
				selectedLevel = 0;
				Arcade = true;
				// InitLevel resets the run and draws a fresh letter set before the fade back into
				// play.
				InitLevel();
				NewState(MenuState.PlayScreen);
			}
			touching = true;
			
		}else{
			
			touching = false;
			
		}
	}

	private void Update() {
		// adTime starts at 0, so the first request comes after 120 s and then every 120 s.
		if (Time.time > (adTime + 120))
		{
			AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
			adallowed = true;
			adTime = Time.time;
		}

		// Escape leaves any screen for the main menu, mid-level included, and shows the banner
		// again.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			NewState(MenuState.MainMenu);
			AdMobAndroid.hideBanner(false);
		}
		
		if (titleText != null)
		{
			titleText.GetComponent<GUIText>().enabled = menuState == MenuState.MainMenu;
		}

		if (levelSelectionText != null)
		{
			levelSelectionText.GetComponent<GUIText>().enabled = menuState == MenuState.LevelSelectScreen;
		}
		
		// The letter, source and target objects exist only on the play screen, and the finished
		// object only on its screen; during BlendScene all four are off.
		targetParent.SetActive(menuState == MenuState.PlayScreen);
		sourceParent.SetActive(menuState == MenuState.PlayScreen);
		letterParent.SetActive(menuState == MenuState.PlayScreen);
		
		finished.SetActive(menuState == MenuState.FinishedScreen);
		
		// Each helper returns at once unless its own screen is active, so at most one of them
		// handles the frame's input.
		LetterClick();		
		TapScreen();
	}
}
