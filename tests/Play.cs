using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game keeps static state, as Unity scripts do, so one scene runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene in a folder of its own, as the start command does, and plays it with the
/// loop's commands. Buttons are tapped at their centres; tiles are found on the printed screen.
/// </summary>
public abstract class Play
{
	protected const string Arcade = "tap 160 190", Classic = "tap 160 240", Zen = "tap 160 288", Leaderboard = "tap 160 360", Exit = "tap 160 408";
	protected const string Level1 = "tap 64 120", Next = "tap 256 408", Prev = "tap 192 408", Back = "tap 64 408";
	protected const string Clear = "tap 56 400", Shuffle = "tap 256 400", SubmitButton = "tap 160 400", Hints = "tap 56 448", Generate = "tap 264 400";

	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
	protected readonly StringWriter log = new StringWriter();
	protected string screen;

	/// <summary>Starts the game again in the same folder.</summary>
	protected void Build()
	{
		Directory.SetCurrentDirectory(folder);
		Console.SetError(log);
		Scene.Build();
	}

	/// <summary>Starts the game again and waits past the splash.</summary>
	protected string Start()
	{
		Build();
		return Do("wait 4");
	}

	protected string Do(params string[] commands)
	{
		foreach (string command in commands)
			screen = Engine.Command(command);
		return screen;
	}

	/// <summary>Taps the tile of each letter in the source row, then Submit.</summary>
	protected string Submit(string word)
	{
		foreach (char c in word)
			Do("tap " + Regex.Match(screen, @"TextMesh letter\d \((\d+),340\) " + c + "\n").Groups[1].Value + " 340");
		return Do(SubmitButton);
	}

	/// <summary>The six tile letters in order.</summary>
	protected string Letters()
	{
		return string.Concat(Regex.Matches(screen, @"TextMesh letter\d \(\d+,\d+\) (\w)").Select(m => m.Groups[1].Value));
	}

	/// <summary>The letters in alphabetical order, to compare letter sets.</summary>
	protected static string Sorted(string letters)
	{
		return string.Concat(letters.OrderBy(c => c));
	}

	/// <summary>The mm:ss clock in seconds.</summary>
	protected int Clock()
	{
		Match clock = Regex.Match(screen, @"\) (\d\d):(\d\d)\n");
		return int.Parse(clock.Groups[1].Value) * 60 + int.Parse(clock.Groups[2].Value);
	}
}
