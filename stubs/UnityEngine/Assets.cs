// Stand-in for the Unity engine's assets and small runtime classes that the game's scripts call:
// named assets, Color, Random, Debug, Input, PlayerPrefs, Animator, AudioSource and Canvas. What a
// player would see or hear is printed, one line each. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
	}

	public static class Input
	{
		public static bool GetKeyUp(string name) { return Engine.keyUp == name; }
	}

	// String and int values kept in PlayerPrefs.txt in the working folder, read on first use.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FileName))
					{
						foreach (var line in File.ReadAllLines(FileName))
						{
							string[] pair = line.Split(new[] { '\t' }, 2);
							values[pair[0]] = pair.Length > 1 ? pair[1] : string.Empty;
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void SetString(string key, string value) { Values[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : defaultValue;
		}

		public static void Save() { File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "\t" + pair.Value)); }

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public class Animator : Component
	{
		public void SetTrigger(string name) { Console.WriteLine("[anim] " + this.name + " " + name); }

		public void Play(string stateName) { Console.WriteLine("[anim] " + name + " " + stateName); }
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("[sound] " + clip.name); }
	}

	public class Canvas : Component
	{
	}
}
