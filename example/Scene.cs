/*
 * Builds the whole scene from scratch. It empties the engine first, then loads the word list and
 * makes the levels, background, tile rows, finished screen and title texts. The GameController
 * comes last, and its fields are given the objects made before it. Child and Skin cover the
 * repeated parenting, positioning and skin setup.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds what the Unity scene holds: the levels, the word library, the background, the letter tiles
/// and their boxes, the finished screen, the title texts and the GameController with its skins,
/// textures and sprites. Positions are screen pixels, y up; textures and sprites are named placeholders.
/// </summary>
public static class Scene
{
	// Each set is a six-letter dictionary word that makes at least 8 words.
	static readonly string[] levelLetters = {
		"INCHES", "DEBATE", "LITTLE", "SHARES", "ANSWER", "ATTEND", "VARIED", "PLANET", "BOUGHT", "LATTER",
		"RECALL", "ARGUES", "PACKET", "ELECTS", "ALWAYS", "BODIES", "MIDDLE", "MARKED", "ASSUME", "FAMILY",
		"BOTHER", "POSTED", "MARKET", "AROUND", "RANDOM", "CLEARS", "EVENTS", "SAFETY", "SAFEST", "WEIGHT"
	};

	public static void Build()
	{
		// Reset must come first. GameObject.Find returns the first object with a matching name in
		// Engine.objects, so objects left from an earlier Build would be found before the new
		// ones.
		Engine.Reset();

		// The list is read from the program's base directory, not the working directory.
		// File.ReadAllText throws if words.txt is missing there.
		new GameObject("WordLibrary").AddComponent<WordLibrary>().text = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "words.txt")));

		GameObject levelsObject = new GameObject("Levels");
		Levels levels = levelsObject.AddComponent<Levels>();
		levels.levels = new Level[levelLetters.Length];
		for (int i = 0; i < levelLetters.Length; i++)
		{
			// Level i gets levelID i + 1, so INCHES is Level1 with ID 1, and WEIGHT is Level30.
			levels.levels[i] = Child(levelsObject, "Level" + (i + 1), 0f, 0f).AddComponent<Level>();
			levels.levels[i].levelID = i + 1;
			levels.levels[i].letters = levelLetters[i];
		}
		// The hidden level gets letters but no levelID, so it keeps whatever default Level gives
		// that field.
		levels.arcades = Child(levelsObject, "LevelHidden", 0f, 0f).AddComponent<Level>();
		levels.arcades.letters = "TRACKS";

		GameObject background = new GameObject("Background");
		background.AddComponent<SpriteRenderer>();
		background.AddComponent<RandomColor>().colors = new[] { new Color(0.9f, 0.4f, 0.3f, 1f), new Color(0.3f, 0.6f, 0.9f, 1f), new Color(0.4f, 0.8f, 0.4f, 1f), new Color(0.9f, 0.8f, 0.3f, 1f) };
		background.AddComponent<RandomSprite>().sprites = new[] { new Sprite { name = "background1" }, new Sprite { name = "background2" } };

		// The tiles sit between the word lists and the buttons: the target row above the source row.
		GameObject letterParent = new GameObject("Letters");
		GameObject sourceParent = new GameObject("SourceBoxes");
		GameObject targetParent = new GameObject("TargetBoxes");
		for (int i = 0; i < 6; i++)
		{
			// x runs 35, 85, 135, 185, 235, 285 with a 50 pixel pitch. A letter starts on its
			// source box at y 140, which is printed and tapped as screen y 340 (480 - 140), so
			// "tap 35 340" hits letter1.
			float x = 35f + 50f * i;
			Child(sourceParent, "sourceBox" + (i + 1), x, 140f);
			Child(targetParent, "targetBox" + (i + 1), x, 210f);
			GameObject letter = Child(letterParent, "letter" + (i + 1), x, 140f);
			letter.AddComponent<TextMesh>();
			// Physics.Raycast hits a box within half its size, so a tap up to 20 pixels from a
			// letter's centre picks it. The 10 pixel gaps between letters pick none.
			letter.AddComponent<BoxCollider>().size = new Vector3(40f, 40f, 1f);
			// The shadow is a child of the letter, 2 pixels right and 2 down, so it moves with its
			// letter.
			GameObject shadow = Child(letter, "shadow", 2f, -2f);
			shadow.AddComponent<TextMesh>();
			shadow.AddComponent<SyncTextWithParent>();
		}

		GameObject finished = new GameObject("finished");
		string[] texts = { "finishedText", "pointsText", "highscoreText", "wordsFoundText", "tapText" };
		for (int i = 0; i < texts.Length; i++)
			Child(finished, texts[i], 160f, 400f - 50f * i).AddComponent<TextMesh>();
		// World y 100 prints as screen y 380.
		Child(finished, "unlockedStar", 160f, 100f).AddComponent<SpriteRenderer>();

		GameObject titleText = new GameObject("titleText");
		titleText.transform.position = new Vector3(160f, 400f, 0f);
		titleText.AddComponent<GUIText>().text = "Word Game";
		GameObject levelSelectionText = new GameObject("levelSelectionText");
		// The world positions 400 and 440 print as screen y 80 and 40.
		levelSelectionText.transform.position = new Vector3(160f, 440f, 0f);
		levelSelectionText.AddComponent<GUIText>().text = "Select Level";

		// The fields below are set right after AddComponent. Start runs only on the next
		// Engine.Frame, so every reference is in place before the controller's Start.
		GameController controller = new GameObject("GameController").AddComponent<GameController>();
		controller.customSkin = Skin("customSkin");
		controller.menuSkin = Skin("menuSkin");
		controller.basicSkin = Skin("basicSkin");
		controller.unlockedTexture = new Texture { name = "unlocked" };
		controller.unlockedBronzeTexture = new Texture { name = "bronze" };
		controller.unlockedSilverTexture = new Texture { name = "silver" };
		controller.unlockedGoldTexture = new Texture { name = "gold" };
		controller.lockedTexture = new Texture { name = "locked" };
		controller.splashTexture = new Texture { name = "splash" };
		controller.noneUnlockedTexture = new Sprite { name = "starNone" };
		controller.bronzeUnlockedTexture = new Sprite { name = "starBronze" };
		controller.silverUnlockedTexture = new Sprite { name = "starSilver" };
		controller.goldUnlockedTexture = new Sprite { name = "starGold" };
		controller.finished = finished;
		controller.titleText = titleText;
		controller.levelSelectionText = levelSelectionText;
		controller.levels = levelsObject;
		controller.letterParent = letterParent;
		controller.sourceParent = sourceParent;
		controller.targetParent = targetParent;
	}

	/// <summary>
	/// localPosition is relative to the parent, so for a root at the origin it is also the world
	/// position.
	/// </summary>
	static GameObject Child(GameObject parent, string name, float x, float y)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0f);
		return child;
	}

	static GUISkin Skin(string name)
	{
		// Gives customStyles five new styles, so indexes 0 to 4 exist.
		return new GUISkin { name = name, customStyles = Enumerable.Range(0, 5).Select(i => new GUIStyle()).ToArray() };
	}
}
