// Stand-in for the Unity engine's frame loop, behaviours, coroutines, input, immediate-mode GUI and
// PlayerPrefs, with only the members that the game's scripts and the example call. Not Unity's code.
// Engine runs 60 frames a simulated second, reads commands (tap X Y, key Escape, wait S) and prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Runs the game frame by frame. Command turns one input line into Input flags and a frame,
	/// then runs one more second of 60 frames and prints the screen. Frame sends Start, Update and
	/// OnGUI by reflection to enabled behaviours on active objects, and steps coroutines in
	/// between. GUI.Draw adds each drawn element to Engine.drawn, and Print writes those lines out
	/// together with the text and sprite components.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine up to its first yield at once, the rest in later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { routine = routine };
			Engine.coroutines.Add(coroutine);
			Engine.Step(coroutine);
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.coroutines.RemoveAll(c => c.routine == routine);
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal int frame;
		internal float until;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 1/60 here; Unity gives each frame's measured time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static bool tapped;
		internal static bool escape;
		public static Vector3 mousePosition;
		/// <summary>
		/// Always 0 here, so only the mouse tap path is used; Unity counts the current touches.
		/// </summary>
		public static int touchCount { get { return 0; } }

		public static bool GetMouseButtonDown(int button) { return tapped && button == 0; }
		public static bool GetKeyDown(KeyCode key) { return escape && key == KeyCode.Escape; }
	}

	public enum ScaleMode { StretchToFill }
	public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft, MiddleCenter, MiddleRight }

	public class GUIStyle
	{
		public int fontSize;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;
		public TextAnchor alignment;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle(), toggle = new GUIStyle(),
			textArea = new GUIStyle(), window = new GUIStyle(), textField = new GUIStyle(), verticalSlider = new GUIStyle(),
			verticalSliderThumb = new GUIStyle(), horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	/// <summary>Records what is drawn; a button is pressed when this frame's tap falls inside it.</summary>
	public static class GUI
	{
		static GUISkin current;
		static readonly GUISkin defaultSkin = new GUISkin();
		internal static Vector2 group;
		public static Color color = Color.white, contentColor = Color.white;
		public static int depth;

		public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			// The style argument is ignored here; Unity draws the button with it.
			Rect drawn = Draw("Button", position, text);
			return Input.tapped && drawn.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, text); }
		public static void Box(Rect position, Texture image, GUIStyle style) { Draw("Box", position, image.name); }
		public static void Label(Rect position, string text) { Draw("Label", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Draw("DrawTexture", position, image.name); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		/// <summary>
		/// Groups replace each other here and do not clip. Unity nests groups and clips their
		/// contents.
		/// </summary>
		public static void BeginGroup(Rect position) { group = new Vector2(position.x, position.y); }
		public static void EndGroup() { group = Vector2.zero; }

		internal static Rect Draw(string kind, Rect position, string text)
		{
			Rect r = new Rect(position.x + group.x, position.y + group.y, position.width, position.height);
			Engine.drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0},{2:0},{3:0},{4:0}) {5}", kind, r.x, r.y, r.width, r.height, text.Replace('\n', ' ')));
			return r;
		}
	}

	public class GUILayoutOption
	{
		internal float width, height;
	}

	/// <summary>Lays scroll views out left to right in the current group; a label takes its scroll view's rect.</summary>
	public static class GUILayout
	{
		static Rect area;

		public static void BeginHorizontal() { area = new Rect(); }
		public static void EndHorizontal() { }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }
		public static void Label(string text) { GUI.Draw("Label", area, text); }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			area = new Rect(area.x + area.width, 0f, options.Sum(o => o.width), options.Sum(o => o.height));
			return scrollPosition;
		}
	}

	/// <summary>int values kept in PlayerPrefs.txt in the working directory, written at each change.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (values == null)
				values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// The whole file is rewritten on every SetInt. Unity writes to disk on PlayerPrefs.Save or
		/// on quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<string> drawn = new List<string>();
		internal static bool quit;
		static int frame;

		/// <summary>Empties the scene, the clock and the cached PlayerPrefs, as a new start of the game does.</summary>
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			PlayerPrefs.values = null;
			quit = false;
			frame = 0;
			Time.time = 0f;
		}

		/// <summary>One frame: Start for new behaviours, Update, coroutines, then OnGUI, on active objects only.</summary>
		public static void Frame()
		{
			frame++;
			Time.time = frame / 60f;
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Live())
				Send(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.frame < frame && Time.time >= c.until && coroutines.Contains(c))
					Step(c);
			drawn.Clear();
			foreach (MonoBehaviour b in Live())
				Send(b, "OnGUI");
			Input.tapped = false;
			Input.escape = false;
		}

		static List<MonoBehaviour> Live()
		{
			return behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
		}

		static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null)
				return;
			try
			{
				method.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Step(Coroutine coroutine)
		{
			coroutine.frame = frame;
			bool running = false;
			try
			{
				running = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
			if (!running)
				coroutines.Remove(coroutine);
			WaitForSeconds wait = running ? coroutine.routine.Current as WaitForSeconds : null;
			coroutine.until = wait == null ? 0f : Time.time + wait.seconds;
		}

		static void Frames(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames && !quit; i++)
				Frame();
		}

		/// <summary>Runs one command and one more second of frames, then returns the screen.</summary>
		public static string Command(string line)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 3 && words[0] == "tap")
			{
				Input.tapped = true;
				Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), Screen.height - float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
				Frame();
			}
			else if (words.Length == 2 && words[0] == "key" && words[1] == "Escape")
			{
				Input.escape = true;
				Frame();
			}
			else if (words.Length == 2 && words[0] == "wait")
				Frames(float.Parse(words[1], CultureInfo.InvariantCulture));
			else
				return "unknown command: " + line + "\n";
			Frames(1f);
			return Print();
		}

		static string Print()
		{
			StringBuilder screen = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "-- {0:0.00} s\n", Time.time));
			foreach (string element in drawn)
				screen.Append(element).Append('\n');
			foreach (Component c in Object.FindObjectsOfType(typeof(Component)))
			{
				string shown = c is TextMesh ? (c as TextMesh).text
					: c is SpriteRenderer ? (c as SpriteRenderer).sprite?.name + " " + (c as SpriteRenderer).color
					: c is GUIText && (c as GUIText).enabled ? (c as GUIText).text : null;
				if (shown != null)
					screen.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} ({2:0},{3:0}) {4}\n", c.GetType().Name, c.name, c.transform.position.x, Screen.height - c.transform.position.y, shown);
			}
			return screen.ToString();
		}

		/// <summary>Reads commands until the input ends or the game quits.</summary>
		public static void Run(TextReader input, TextWriter output)
		{
			string line;
			while (!quit && (line = input.ReadLine()) != null)
				output.Write(Command(line));
		}
	}
}
