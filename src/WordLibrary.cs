/*
 * Loads a newline-separated word list from a text asset into static arrays at start: library holds
 * every line and library6 only six-letter lines. Both coroutines finish their work before their
 * only yield, so the arrays are set during Start, and isLoadingLibrary then releases searches
 * waiting on it.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class WordLibrary : MonoBehaviour {

	public static string[] library;
	public static string[] library6;
	public TextAsset text;
	public static bool isLoadingLibrary = true;

	void Start () {
		isLoadingLibrary = true;
		StartCoroutine (populateLibrary ());
		StartCoroutine (populateLibrary6 ());
	}

	IEnumerator populateLibrary ()
	{
		// Carriage returns are dropped, so lines ending in "\r\n" split as those ending in '\n'.
		library = text.text.Replace("\r", string.Empty).Split('\n');
		isLoadingLibrary = false;
		yield return 0;
	}

	IEnumerator populateLibrary6 ()
	{
		List<string> library6er = new List<string> ();
		library = text.text.Replace ("\r", string.Empty).Split ('\n');
		isLoadingLibrary = false;
		foreach (string word in library) {
			if (word.Length == 6) {
				library6er.Add(word);
			}
		}
		library6 = library6er.ToArray ();
		yield return 0;
	}
	
	public bool Contains (string word) {
		// Linear scan for an exact, case-sensitive match.
		return library.Contains (word);
	}
	
	void Update (){
	}
}
