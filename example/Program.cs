// The start: Unity's part for Shoe Studio. Loads the scenes, then runs the input lines (a file named as the argument, else standard input).
using System;
using System.IO;

public static class Program {
	public static void Main (string[] args) {
		Host.Start ();
		if (args.Length > 0) {
			using (StreamReader reader = new StreamReader (args[0])) Host.RunAll (reader);
		} else {
			Host.RunAll (Console.In);
		}
		Host.Quit ();
	}
}
