// The start: plays the Unity engine's part. Builds the scene named on the command line (Menu by
// default) and runs the game on commands typed one a line:
//   down X Y   button held, pointer at screen pixel X, Y (origin bottom left)
//   move X Y   pointer moves
//   up         button released
//   wait N     run N frames (1/60 s each)
//   look       the level, each active object with its tag and screen position, the GUI labels
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Engine.Load(args.Length > 0 ? args[0] : "Menu");

string line;
while ((line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0) continue;
	try {
		switch (w[0]) {
		case "down":
			Input.buttonHeld = true;
			goto case "move";
		case "move":
			Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0);
			break;
		case "up":
			Input.buttonHeld = false;
			break;
		case "wait":
			for (int n = int.Parse(w[1]); n > 0; n--) Engine.Step();
			break;
		case "look":
			Console.WriteLine("level " + Application.loadedLevelName);
			foreach (GameObject g in Engine.roots) Look(g, "  ");
			foreach (string label in new System.Collections.Generic.SortedSet<string>(GUI.labels)) Console.WriteLine("  label \"" + label + "\"");
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
		Console.WriteLine("usage: down X Y | move X Y | up | wait N | look");
	}
}

static void Look(GameObject g, string indent) {
	if (!g.active) return;
	// Screen pixels, or the world position for what is not in front of the camera.
	Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
	string at = p.z > 0 ? string.Format(CultureInfo.InvariantCulture, "{0:0}, {1:0}", p.x, p.y) : "world " + g.transform.position;
	Console.WriteLine(indent + g.name + (g.tag == null ? "" : " [" + g.tag + "]") + " at " + at);
	for (int i = 0; i != g.transform.GetChildCount(); i++) Look(g.transform.GetChild(i).gameObject, indent + "  ");
}
