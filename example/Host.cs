/*
 * Sets up the kept manager objects and the first scene, then turns each typed command line into
 * game actions. Start clears any managers from an earlier start before building new ones, so there
 * is one of each. Run splits the line into words and hands them to a helper: scene loads, clicks,
 * reflective method calls, frames of time or a printout. Objects are found by path among active
 * objects. Any exception from a command is caught and printed, so a bad line does not end the
 * input loop.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part for the game's scripts: builds the kept objects and each scene, and turns
/// typed commands into clicks, key presses and time.
/// </summary>
public static class Host
{
	/// <summary>
	/// Scenes.Build must be hooked before the first LoadScene, or Home would load with no objects
	/// built.
	/// </summary>
	public static void Start()
	{
		// The scene builder is hooked before any other; a start in the same process drops the
		// hooks and the kept objects of the one before.
		SceneManager.sceneLoaded = Scenes.Build;
		// FindObjectOfType only sees components on active objects; the whole game object of each
		// one found is destroyed.
		foreach (var kept in new Component[] { Object.FindObjectOfType<GameManager>(), Object.FindObjectOfType<SoundManager>(), Object.FindObjectOfType<AdsManager>() })
		{
			if (kept != null)
			{
				Object.DestroyImmediate(kept.gameObject);
			}
		}
		// Level data has to be in place before any level command, because Level reads these
		// arrays.
		Scenes.FillLevels(new GameObject("GameManager").AddComponent<GameManager>());
		GameObject sound = new GameObject("SoundManager");
		// The AudioSource goes on first; PlaySound looks it up on this same object.
		sound.AddComponent<AudioSource>();
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		soundManager.buttonClick = new AudioClip("buttonClick");
		soundManager.buttonClick2 = new AudioClip("buttonClick2");
		soundManager.alert = new AudioClip("alert");
		soundManager.particle = new AudioClip("particle");
		soundManager.flowers = new AudioClip("flowers");
		new GameObject("AdsManager").AddComponent<AdsManager>();
		SceneManager.LoadScene("Home");
	}

	public static void Run(string line)
	{
		// The count of four keeps the rest of the line in the last word, so in "call Canvas/X Say
		// hello world" the argument is "hello world".
		string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		// A missing word gives an index exception, which is printed like any other failure.
		try
		{
			switch (words[0])
			{
				case "level":
					Level(words);
					break;
				case "scene":
					SceneManager.LoadScene(words[1]);
					break;
				case "click":
					// Every click handler on the object gets a fresh event, in component order.
					var handlers = Active(words[1]).GetComponents<IPointerClickHandler>();
					if (handlers.Length == 0)
					{
						Console.WriteLine("nothing to click on " + words[1]);
					}
					foreach (var handler in handlers)
					{
						handler.OnPointerClick(new PointerEventData());
					}
					break;
				case "call":
					Call(Active(words[1]), words[2], words.Length > 3 ? words[3] : null);
					break;
				case "key":
					// A frame with no time passing, during which Input.GetKeyUp reports this key.
					Engine.Frame(0f, words[1]);
					break;
				case "wait":
					// "wait 3" runs three one-second frames; zero or a negative count runs none.
					for (int i = int.Parse(words[1]); i > 0; i--)
					{
						Engine.Frame(1f, null);
					}
					break;
				case "show":
					Show(words);
					break;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("cannot run '" + line.Trim() + "': " + e.Message);
		}
	}

	// The map's level button
	static void Level(string[] words)
	{
		GameManager gameManager = GameManager.instance;
		var levelType = (LevelType)Argument(typeof(LevelType), words[1]);
		int levelNumber = int.Parse(words[2]);
		int mapLevelNumber = int.Parse(words[3]);
		// The cast to Array gives the nested conditional one common type; any other type gets the
		// flower shop array.
		Array levels = levelType == LevelType.CleaningGarden ? gameManager.cleaningGardenLevels : levelType == LevelType.GardeningFlowers ? gameManager.gardeningFlowersLevels : levelType == LevelType.GardenDecoration ? (Array)gameManager.gardenDecorationLevels : gameManager.flowerShopLevels;
		// Level numbers count from 1: with two gardening levels, 1 and 2 pass and 3 throws.
		if (levelNumber < 1 || levelNumber > levels.Length)
		{
			throw new ArgumentException("there is no " + levelType + " level " + levelNumber);
		}
		gameManager.levelType = levelType;
		gameManager.levelNumber = levelNumber;
		gameManager.mapLevelNumber = mapLevelNumber;
		// Added after Scenes.Build, so on load the scene's objects exist before this handler runs.
		SceneManager.sceneLoaded += gameManager.onSceneLoaded;
		// Each cleaning level has its own scene ("CleaningGarden 2" loads "CleaningGarden2");
		// every other type loads one scene named as the type.
		SceneManager.LoadScene(levelType == LevelType.CleaningGarden ? "CleaningGarden" + levelNumber : levelType.ToString());
	}

	static GameObject Active(string path)
	{
		GameObject found = GameObject.Find(path);
		if (found == null)
		{
			throw new ArgumentException("no active object " + path);
		}
		return found;
	}

	// A Button's On Click or an animation event: a public method of a component on the object
	static void Call(GameObject target, string methodName, string argument)
	{
		foreach (var component in target.GetComponents<Component>())
		{
			// The first public method with the right name and parameter count wins, searched
			// component by component.
			foreach (var method in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == methodName))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == (argument == null ? 0 : 1))
				{
					method.Invoke(component, argument == null ? null : new[] { Argument(parameters[0].ParameterType, argument) });
					return;
				}
			}
		}
		throw new ArgumentException("no method " + methodName + (argument == null ? "()" : "(" + argument + ")") + " on " + target.name);
	}

	static object Argument(Type type, string text)
	{
		if (type.IsEnum)
		{
			// Enum.Parse also takes digits, so "7" parses for LevelType; IsDefined turns that into
			// an error.
			object value = Enum.Parse(type, text);
			if (!Enum.IsDefined(type, value))
			{
				throw new ArgumentException("no " + type.Name + " " + text);
			}
			return value;
		}
		// Other parameter types get the raw text.
		return type == typeof(int) ? (object)int.Parse(text) : text;
	}

	static void Show(string[] words)
	{
		// A bare "show" prints saved progress instead of an object tree.
		if (words.Length == 1)
		{
			Console.WriteLine("scene " + SceneManager.GetActiveScene().name + "; unlocked " + string.Join(",", GlobalVariables.unlockedLevels)
				+ "; finished " + string.Join(",", GlobalVariables.finishedLevels) + "; next to play " + GlobalVariables.nextToPlay
				+ "; last finished " + GlobalVariables.lastFinished + "; tutorials passed: cleaning " + GlobalVariables.CGTutorialPassed
				+ ", gardening " + GlobalVariables.GFTutorialPassed + ", flower shop " + GlobalVariables.FSTutorialPassed);
			return;
		}
		Transform found = At(words[1]);
		if (found == null)
		{
			throw new ArgumentException("no object " + words[1]);
		}
		Show(found, string.Empty);
	}

	// An object, hidden or not: the first name of the path among the active objects, the rest below it
	public static Transform At(string path)
	{
		string[] names = path.Split(new[] { '/' }, 2);
		GameObject first = GameObject.Find(names[0]);
		// Only the first name must be active; the rest of the path may go through hidden objects.
		return first == null ? null : names.Length > 1 ? first.transform.Find(names[1]) : first.transform;
	}

	static void Show(Transform shown, string indent)
	{
		Image image = shown.GetComponent<Image>();
		Text text = shown.GetComponent<Text>();
		// One line per object, indented two spaces per level; "(hidden)" reflects activeSelf only.
		Console.WriteLine(indent + shown.name + (shown.gameObject.activeSelf ? string.Empty : " (hidden)")
			+ (image != null && image.sprite != null ? " sprite " + image.sprite.name : string.Empty)
			+ (text != null ? " text \"" + text.text + "\"" : string.Empty));
		for (int i = 0; i < shown.childCount; i++)
		{
			Show(shown.GetChild(i), indent + "  ");
		}
	}
}
