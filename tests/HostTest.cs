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

	protected static bool Shown(string path) { return Host.At(path).gameObject.activeSelf; }

	protected static string Sprite(string path) { return Host.At(path).GetComponent<Image>().sprite.name; }

	protected static string Text(string path) { return Host.At(path).GetComponent<Text>().text; }
}
