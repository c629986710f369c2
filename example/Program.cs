// The start: plays the game scene on the lines typed (or read from a file) until "quit", Escape or their end.
using System;
using UnityEngine;

GameScene.Load ();
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null) {
	if (Console.IsInputRedirected)
		Console.WriteLine ("> " + line);
	try {
		GameScene.Run (line);
	} catch (Exception e) {
		Console.WriteLine ("cannot do that: " + (e.InnerException ?? e).Message);
	}
}
