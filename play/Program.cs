using System;

/// <summary>
/// The start: builds the scene, then runs one typed command a line until the input ends.
/// "--tilt" builds the variant where the tilt steers and sideways swipes dodge to the wall.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Stage.tiltSteering = Array.IndexOf(args, "--tilt") >= 0;
		Stage.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			string output = Commands.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		UnityEngine.PlayerPrefs.Save();
	}
}
