// Stand-in for the Unity engine's object model (Object, Component, MonoBehaviour, GameObject,
// Transform): only the members that the game's scripts and the console host call. Not Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		internal virtual bool alive { get { return true; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || !a.alive;
			bool bNull = b is null || !b.alive;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		// Keeps the root object of target across scene loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null)
			{
				go = go.transform.parent.gameObject;
			}
			go.kept = true;
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject go)
			{
				go.Destroy();
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
			}
		}

		// The first component of type T on an active object.
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var go in Engine.objects)
			{
				T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool alive { get { return gameObject.alive && gameObject.components.Contains(this); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs the named coroutine method of this behaviour to its first yield at once.
		public Coroutine StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Engine.Call(this, methodName);
			var coroutine = new Coroutine { owner = this, routine = routine };
			Engine.Resume(coroutine);
			return coroutine;
		}

		public void StopCoroutine(Coroutine coroutine)
		{
			Engine.coroutines.Remove(coroutine);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool destroyed;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal override bool alive { get { return !destroyed; } }

		public Transform transform { get; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// Awake runs as the component is added.
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.Call(component, "Awake");
			}
			return component;
		}

		internal void Destroy()
		{
			foreach (var child in transform.children.ToArray())
			{
				child.gameObject.Destroy();
			}
			transform.SetParent(null);
			destroyed = true;
			Engine.objects.Remove(this);
		}

		// An active object by name, or by a path whose first name is anywhere and the rest below it.
		public static GameObject Find(string name)
		{
			string[] path = name.Split(new[] { '/' }, 2);
			foreach (var go in Engine.objects)
			{
				Transform found = go.name == path[0] ? (path.Length > 1 ? go.transform.Find(path[1]) : go.transform) : null;
				if (found != null && found.gameObject.activeInHierarchy)
				{
					return found.gameObject;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform newParent)
		{
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = newParent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}

		// A child by a '/' path of names; inactive children are found too.
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (var part in path.Split('/'))
			{
				current = current.children.FirstOrDefault(child => child.name == part);
				if (current == null)
				{
					return null;
				}
			}
			return current;
		}

		public Transform FindChild(string path) { return Find(path); }

		public Transform GetChild(int index) { return children[index]; }

		public int GetSiblingIndex() { return parent == null ? 0 : parent.children.IndexOf(this); }
	}
}
