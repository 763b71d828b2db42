// The example host: it does the Unity player's part for the game - registers one builder per scene,
// loads the first scene, runs frames and passes the player's input, read as commands (see README).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		Runner.Start();
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			try { Runner.Execute(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		Engine.Shutdown();
		return 0;
	}
}
