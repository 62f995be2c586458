// Stand-in for the Unity engine's UI, event system, scene manager and events, with the members
// that the game's scripts call. A scene load acts at once. Not Unity.
using System;

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : Component
	{
		public string text = string.Empty;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene activeScene;

		// A field rather than an event, so that the host can hook its scene builder before any other.
		public static Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return activeScene; }

		// Destroys every root object that DontDestroyOnLoad did not keep, makes the scene active,
		// raises sceneLoaded and runs Start of the new behaviours.
		public static void LoadScene(string sceneName)
		{
			foreach (var go in Engine.objects.ToArray())
			{
				if (go.transform.parent == null && !go.kept)
				{
					Object.DestroyImmediate(go);
				}
			}
			activeScene = new Scene { name = sceneName };
			Console.WriteLine("[scene] " + sceneName);
			if (sceneLoaded != null)
			{
				sceneLoaded(activeScene, LoadSceneMode.Single);
			}
			Engine.StartNew();
		}
	}
}
