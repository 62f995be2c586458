using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values shared between scenes. The progress and the tutorial flags live in PlayerPrefs and are
/// read on first use, so a game that starts again has its saved progress.
/// </summary>
public static class GlobalVariables
{
	// Scene that TransitionScene loads next, and whether it shows an interstitial first
	public static string SceneToLoad;
	public static bool showBackInterstitial;
	public static bool showCheckInterstitial;

	// Map levels
	public static List<int> unlockedLevels = new List<int>();
	public static List<int> finishedLevels = new List<int>();
	public static int nextToPlay;
	public static int lastFinished;

	public static int miniGameType;

	// Tutorials of the cleaning garden, gardening flowers and flower shop levels
	public static bool CGTutorialPassed;
	public static bool GFTutorialPassed;
	public static bool FSTutorialPassed;

	static GlobalVariables()
	{
		LoadUnlockedLevelsFromPrefs();
		LoadFinished();
		LoadNextToPlay();
		LoadLastFinished();
		LoadMiniGameType();
		LoadTutorialVars();
	}

	public static void SaveUnlockedLevelsToPrefs()
	{
		SaveList("UnlockedLevels", unlockedLevels);
	}

	public static void LoadUnlockedLevelsFromPrefs()
	{
		// Level 1 is open from the start.
		LoadList("UnlockedLevels", unlockedLevels, "1,");
	}

	public static void SaveFinished()
	{
		SaveList("FinishedLevels", finishedLevels);
	}

	public static void LoadFinished()
	{
		LoadList("FinishedLevels", finishedLevels, string.Empty);
	}

	public static void SaveNextToPlay()
	{
		PlayerPrefs.SetInt("NextToPlay", nextToPlay);
		PlayerPrefs.Save();
	}

	public static void LoadNextToPlay()
	{
		nextToPlay = PlayerPrefs.GetInt("NextToPlay", 1);
	}

	public static void SaveLastFinished()
	{
		PlayerPrefs.SetInt("LastFinished", lastFinished);
		PlayerPrefs.Save();
	}

	public static void LoadLastFinished()
	{
		lastFinished = PlayerPrefs.GetInt("LastFinished", 0);
	}

	public static void LoadMiniGameType()
	{
		miniGameType = PlayerPrefs.GetInt("MiniGameType", 0);
	}

	public static void CGTutorialPass()
	{
		CGTutorialPassed = true;
		PlayerPrefs.SetInt("CGTutorialPassed", 1);
		PlayerPrefs.Save();
	}

	public static void GFTutorialPass()
	{
		GFTutorialPassed = true;
		PlayerPrefs.SetInt("GFTutorialPassed", 1);
		PlayerPrefs.Save();
	}

	public static void FSTutorialPass()
	{
		FSTutorialPassed = true;
		PlayerPrefs.SetInt("FSTutorialPassed", 1);
		PlayerPrefs.Save();
	}

	public static void LoadTutorialVars()
	{
		CGTutorialPassed = PlayerPrefs.GetInt("CGTutorialPassed", 0) == 1;
		GFTutorialPassed = PlayerPrefs.GetInt("GFTutorialPassed", 0) == 1;
		FSTutorialPassed = PlayerPrefs.GetInt("FSTutorialPassed", 0) == 1;
	}

	// Stored as numbers separated by commas, with a trailing comma, for example "1,2,".
	static void SaveList(string key, List<int> list)
	{
		string toSave = string.Empty;
		foreach (var item in list)
		{
			toSave += item.ToString() + ',';
		}
		PlayerPrefs.SetString(key, toSave);
		PlayerPrefs.Save();
	}

	static void LoadList(string key, List<int> list, string defaultValue)
	{
		list.Clear();
		foreach (var item in PlayerPrefs.GetString(key, defaultValue).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			list.Add(int.Parse(item));
		}
	}
}
