using System;
using System.IO;
using UnityEngine;

// Starts the game at its main menu and plays it from the commands read on standard input.
public static class Program
{
	public static void Main()
	{
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "hotel-game", "prefs.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(prefs));
		Engine.Reset(prefs);
		Scenes.Register();
		Engine.LoadScene(0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Host.Run(line);
	}
}
