// The start: does the host's part that Unity does on a phone. It builds the scenes (Scenes.cs),
// loads MainSplash and runs frames, reading the player's input as typed lines.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	const string Usage = "commands: wait S | press X Y | release | key Escape | click NAME | show";

	public static void Main () {
		Boot ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Run (line);
		}
	}

	public static void Boot () {
		Scenes.Register ();
		Engine.quit = false;
		Engine.Load ("MainSplash");
	}

	/// <summary>
	/// Carries out one command, then runs at least one frame.
	/// </summary>
	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		float[] numbers = new float[words.Length];
		for (int i = 1; i < words.Length; i++) {
			float.TryParse (words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]);
		}
		int frames = 1;
		if (command == "wait" && words.Length == 2) {
			frames = Math.Max (1, (int)Math.Round (numbers[1] * 60f));
		} else if (command == "press" && words.Length == 3) {
			Input.Press (new Vector3 (numbers[1], numbers[2], 0f));
		} else if (command == "release") {
			Input.Release ();
		} else if (command == "key" && words.Length == 2 && Enum.TryParse (words[1], out KeyCode key)) {
			Input.Key (key, true);
			Engine.Frame ();
			Input.Key (key, false);
		} else if (command == "click" && words.Length == 2 && Scenes.buttons.ContainsKey (words[1])) {
			Scenes.buttons[words[1]] ();
		} else if (command == "show") {
			Scenes.Show ();
		} else if (command == "click") {
			Console.WriteLine ("buttons here: " + string.Join (", ", Scenes.buttons.Keys));
		} else {
			Console.WriteLine (Usage);
		}
		for (int i = 0; i < frames && !Engine.quit; i++) {
			Engine.Frame ();
		}
	}
}
