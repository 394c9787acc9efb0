/*
 * Names the screens and transitional states the menu can be in.
 */
using UnityEngine;

public enum MenuState
{
	MainMenu,
	FinishedScreen,
	LevelSelectScreen,
	PlayScreen,
	BlendScene,
	Loading
}
