using UnityEngine;

/// <summary>
/// Letter dealing for the tiles: Shuffle gives the same letters in another order, bestshuffle gives
/// a new arcade set, the letters of a random six-letter library word in random order.
/// </summary>
public static class StringExtensions
{
	public static string Shuffle(this string letters)
	{
		char[] chars = letters.ToCharArray();
		string shuffled = letters;
		// Deals again while the order is unchanged, unless every order is the same.
		while (shuffled == letters && letters.Trim(letters[0]).Length > 0)
		{
			for (int i = chars.Length - 1; i > 0; i--)
			{
				int j = Random.Range(0, i + 1);
				char c = chars[i];
				chars[i] = chars[j];
				chars[j] = c;
			}
			shuffled = new string(chars);
		}
		return shuffled;
	}

	public static string bestshuffle(this string letters)
	{
		return WordLibrary.library6[Random.Range(0, WordLibrary.library6.Length)].Shuffle();
	}
}
