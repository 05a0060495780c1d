// The host program: loads the game's scene and plays it from commands typed one a line:
// "click NAME" clicks the shown object of that name ("Parent/Name" where names repeat),
// "key escape" presses Escape, "quit" ends. After each the game runs until idle and the
// screen is printed.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		EngineLoop.Load();
		EngineLoop.RunUntilIdle();
		Console.WriteLine(UICamera.Describe());

		string line;
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			line = line.Trim();
			if (line.StartsWith("click ")) {
				GameObject obj = GameObject.Find(line.Substring(6).Trim());
				if (obj == null) {
					Console.WriteLine("Nothing shown is called " + line.Substring(6).Trim());
					continue;
				}
				UICamera.Click(obj);
			} else if (line == "key escape") {
				EngineLoop.PressKey(KeyCode.Escape);
			} else {
				Console.WriteLine("Commands: click NAME, key escape, quit");
				continue;
			}
			EngineLoop.RunUntilIdle();
			Console.WriteLine("----");
			Console.WriteLine(UICamera.Describe());
		}
	}
}
