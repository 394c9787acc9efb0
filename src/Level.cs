/*
 * Scores a level built on a six-letter set. A coroutine scans the shared word library for words
 * spellable from those letters, counts them by length and sums their points into a maximum, then
 * clears loading. Update then grades the level each frame against percentage thresholds of that
 * maximum. A level unlocks once the previous level reaches Bronze, and the best score persists in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

using System.Linq;
using System.Collections.Generic;

public enum LevelState
{
	Locked, Unlocked, Bronze, Silver, Gold
}

public class Level : MonoBehaviour {

	public int levelID = 1;

	public int needForBronze = 50;
	public int needForSilver = 75;
	public int needForGold	 = 90;

	public int timeInSeconds = 300;

	[HideInInspector] public LevelState levelState = LevelState.Locked;

	/// <summary>
	/// Best score ever reached, read from and written to PlayerPrefs; currentPoints is only this
	/// session's running total.
	/// </summary>
	private int points = 0;
	private int maximumPossiblePoints = 0;
	public  int totalWordCount		  = 0;
	private int currentPoints 		  = 0;

	public static List<string> Hints = new List<string>();

	public string letters;
	private int possible3LetterWords = 0;
	private int possible4LetterWords = 0;
	private int possible5LetterWords = 0;
	private int possible6LetterWords = 0;
	/// <summary>
	/// Running sum during a search, copied to maximumPossiblePoints only at the end.
	/// </summary>
	private int tmpMaximumPoints;
	private IEnumerator wordSearch;

	[HideInInspector] public bool loading = true;

	void Start () {
		loading = true;
		GetWordCounts();
		currentPoints = 0;
		points = PlayerPrefs.GetInt("Points_Level_" + levelID, 0);
	}

	public void Reset()
	{
		currentPoints = 0;
	}

	public int GetCurrentPoints()
	{
		return currentPoints;
	}

	public int GetPoints()
	{
		return points;
	}

	public int GetTotalWordCount()
	{
		return totalWordCount;
	}

	/// <summary>
	/// Unlike RefreshWordCounts, this also zeroes totalWordCount, so GetTotalWordCount reads 0
	/// until the new search ends.
	/// </summary>
	public void GetWordCounts()
	{
		StopWordCounts();
		totalWordCount 		 = 0;
		possible3LetterWords = 0;
		possible4LetterWords = 0;
		possible5LetterWords = 0;
		possible6LetterWords = 0;
		tmpMaximumPoints     = 0;
		wordSearch = FindPossibleWordCount(letters);
		StartCoroutine(wordSearch);
	}

	public void RefreshWordCounts()
	{
		StopWordCounts();
		possible3LetterWords = 0;
		possible4LetterWords = 0;
		possible5LetterWords = 0;
		possible6LetterWords = 0;
		tmpMaximumPoints     = 0;
		wordSearch = FindPossibleWordCount(letters);
		StartCoroutine(wordSearch);
	}

	public void StopWordCounts()
	{
		StopCoroutine(wordSearch);
	}

	public int GetPointsRequiredForGold()
	{
		// Integer math rounds down: 203 maximum points at 90 percent gives 18270 / 100 = 182.
		return maximumPossiblePoints * needForGold / 100;
	}

	public int GetPointsRequiredForSilver()
	{
		return maximumPossiblePoints * needForSilver / 100;
	}

	public int GetPointsRequiredForBronze()
	{
		return maximumPossiblePoints * needForBronze / 100;
	}

	public IEnumerator FindPossibleWordCount(string letters)
	{
		while(WordLibrary.isLoadingLibrary)
			yield return null;

		int foundWordCount = 0;
		string[] words = WordLibrary.library;
		// Hints is static and replaced here, so only the most recent search's words remain.
		List<string> hints = new List<string>();
		Level.Hints = hints;

		foreach (string word in words)
		{
			if(word.IndexOfAny(letters.ToCharArray()) > -1)
			{
				int pointsWorth = 0;

				bool validWord = false;
				foreach (char c in word)
				{
					// Each letter may be used no more often than it appears in the set: with
					// "TOOLSE", "TOOL" passes but "TOOT" fails, needing two T.
					if(word.Count(p => p == c) <= letters.Count(p => p == c))
					{
						validWord = true;
					}
					else
					{
						validWord = false;
						break;
					}
				}

				if(validWord == true)
				{
					// Only lengths 3 to 6 are counted; a valid word of another length still adds
					// points and a hint.
					if(word.Length == 3)
						possible3LetterWords += 1;
					else if(word.Length == 4)
						possible4LetterWords += 1;
					else if(word.Length == 5)
						possible5LetterWords += 1;
					else if(word.Length == 6)
						possible6LetterWords += 1;
					foreach(char c in word)
					{
						// Each character is parsed by name as a LetterValues member, and yielding
						// after every letter spreads the search over many frames.
						pointsWorth += (int)System.Enum.Parse(typeof(LetterValues), c.ToString());
						yield return null;
					}
					foundWordCount = possible3LetterWords +possible4LetterWords + possible5LetterWords + possible6LetterWords;
					// Letter sum times length: "CAT" gives (3 + 1 + 1) * 3 = 15.
					pointsWorth = pointsWorth * word.Length;
					Debug.Log("Found " + totalWordCount+ " " + foundWordCount + " " + word.ToString() + " " + letters);
					hints.Add(word);

				}

				tmpMaximumPoints += pointsWorth;


			}
		}

		totalWordCount = possible3LetterWords + possible4LetterWords + possible5LetterWords + possible6LetterWords;
		maximumPossiblePoints = tmpMaximumPoints;
		tmpMaximumPoints = 0;
		loading = false;
		yield return 0;
	}

	public void UpdateLevelPoints(int newScore)
	{
		// The stored best rises only when this session's total passes it.
		currentPoints += newScore;
		if (currentPoints > points) {
			points = currentPoints;
		}

		PlayerPrefs.SetInt("Points_Level_" + levelID, points);
	}

	public void UpdateLevelState()
	{
		// Level 1 is always open; any other stays Locked until a scene object named "Level" plus
		// the previous ID holds a Level at Bronze or better, relying on the enum order Locked <
		// Unlocked < Bronze < Silver < Gold.
		if (levelID == 1) {
			levelState = LevelState.Unlocked;
		} else {
			if(levelState == LevelState.Locked)
			{
				GameObject prevLevel = GameObject.Find("Level" + (levelID - 1));
				if(prevLevel != null)
					if(prevLevel.GetComponent<Level>().levelState >= LevelState.Bronze)
						levelState = LevelState.Unlocked;
			}
		}
		// Once open, the state is re-graded from the stored best on every call.
		if (levelState >= LevelState.Unlocked) {
			int goldPoints	 = maximumPossiblePoints * needForGold / 100;
			int silverPoints = maximumPossiblePoints * needForSilver / 100;
			int bronzePoints = maximumPossiblePoints * needForBronze / 100;

			if (points >= goldPoints) {
				levelState = LevelState.Gold;
			} else if (points >= silverPoints) {
				levelState = LevelState.Silver;
			} else if (points >= bronzePoints) {
				levelState = LevelState.Bronze;
			} else {
				levelState = LevelState.Unlocked;
			}
		}
	}

	void Update () {
		if (loading) {
			return;
		}

		UpdateLevelState ();
	}
}
