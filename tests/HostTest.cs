using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// All of the game is static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host again on a new game: no progress, no tutorial passed.
public abstract class HostTest
{
	protected HostTest()
	{
		Host.Start();
		GameManager.instance.ResetMap();
	}

	// Runs typed commands and returns what they print.
	protected static string Play(params string[] lines)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (var line in lines)
		{
			Host.Run(line);
		}
		return output.ToString();
	}

	// The first name of the path among the active objects, the rest below it
	protected static Transform At(string path)
	{
		string[] names = path.Split(new[] { '/' }, 2);
		Transform first = GameObject.Find(names[0]).transform;
		return names.Length > 1 ? first.Find(names[1]) : first;
	}

	protected static bool Shown(string path) { return At(path).gameObject.activeSelf; }

	protected static string Sprite(string path) { return At(path).GetComponent<Image>().sprite.name; }

	protected static string Text(string path) { return At(path).GetComponent<Text>().text; }
}
