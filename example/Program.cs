// The start: runs the game on the Unity stand-in, reading one command a line (see README).
using System;

var host = new Host(Console.Out);
for (string line; !host.quit && (line = Console.ReadLine()) != null;) {
	// A malformed command is reported and skipped; any other exception ends the run.
	try { host.Command(line); }
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
		Console.WriteLine("bad command: " + line);
	}
}
