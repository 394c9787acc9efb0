/*
 * Normalizes each level at start: letters uppercased and cut to six, which needs at least six, and
 * state Locked.
 */
using UnityEngine;

public class Levels : MonoBehaviour {

	public Level[] levels;
	public Level arcades;

	
	void Start () {

		for(int i = 0; i < levels.Length; i++)
		{
			levels[i].letters = levels[i].letters.ToUpper();
			levels[i].letters = levels[i].letters.Substring(0,6);
			levels[i].levelState = LevelState.Locked;
		}

	}
	
	void Update () {
	
	}
}
