// Stand-in for the ad service: it shows no ads, it prints a line where an interstitial would show.
// Kept across scene loads, as the game's other managers are.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance = null;

	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public void ShowInterstitial()
	{
		Console.WriteLine("[ad] interstitial");
	}
}
