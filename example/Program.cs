using System;

/// <summary>
/// dotnet run --project example [--reverse] [remote-settings-file]: plays scene 0 from commands
/// typed one a line, printing the screen after each.
/// </summary>
public static class Program {
	public static void Main (string[] args) {
		bool reverse = Array.IndexOf (args, "--reverse") >= 0;
		string settingsFile = Array.Find (args, a => a != "--reverse");
		Game.Start (settingsFile, reverse);
		Console.WriteLine (Game.Screen ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string error = Game.Execute (line);
			if (error != null) {
				Console.WriteLine (error);
			}
			Console.WriteLine (Game.Screen ());
		}
	}
}
