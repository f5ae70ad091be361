using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the start does, with its own saved data and outbox.
public abstract class Play : IDisposable
{
	protected readonly string dir = Directory.CreateTempSubdirectory("runner").FullName;

	protected Play()
	{
		PlayerPrefs.path = Path.Combine(dir, "prefs.txt");
		Social.outbox = Path.Combine(dir, "outbox.txt");
		Application.persistentDataPath = dir;
		UnityEngine.Random.seed = 1;
	}

	protected void Start() { Stage.tiltSteering = false; Stage.Build(); }

	protected string Run(params string[] lines)
	{
		string output = "";
		foreach (string line in lines) output += Commands.Run(line) + "\n";
		return output;
	}

	public void Dispose() { Directory.Delete(dir, true); }
}
