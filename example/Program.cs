using System;
using UnityEngine;

/// <summary>
/// Starts the game and reads a player's commands from standard input until it ends; PlayerPrefs
/// are saved on quit, as Unity does.
/// </summary>
public static class Program {
	public static void Main() {
		ConsolePlayer player = new ConsolePlayer();
		string command;
		while ((command = Console.ReadLine()) != null) {
			Console.WriteLine("> " + command);
			player.run(command);
		}
		PlayerPrefs.Save();
	}
}
