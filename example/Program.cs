using System;
using UnityEngine;

/// <summary>
/// Starts the game: builds the scene, then reads tap, key and wait commands from standard input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene.Build();
		Engine.Run(Console.In, Console.Out);
	}
}
