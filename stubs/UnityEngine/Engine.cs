// Stand-in for the Unity engine's player loop: Awake, Start, Update and coroutines, driven one
// frame at a time by the console host through Frame. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string keyUp;
		static float time;

		// One frame: Start of new behaviours, Update of active ones (Input.GetKeyUp(keyUp) true
		// during it), then time moves on and the coroutines that are due resume.
		public static void Frame(float seconds, string keyUp)
		{
			StartNew();
			Engine.keyUp = keyUp;
			try
			{
				foreach (var behaviour in Behaviours().Where(b => b.started))
				{
					if (behaviour.alive && behaviour.gameObject.activeInHierarchy)
					{
						Call(behaviour, "Update");
					}
				}
			}
			finally
			{
				Engine.keyUp = null;
			}
			time += seconds;
			foreach (var coroutine in coroutines.ToArray())
			{
				if (!coroutine.owner.alive)
				{
					coroutines.Remove(coroutine);
				}
				else if (coroutines.Contains(coroutine) && coroutine.due <= time)
				{
					Resume(coroutine);
				}
			}
		}

		internal static void StartNew()
		{
			foreach (var behaviour in Behaviours())
			{
				if (!behaviour.started && behaviour.alive && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
		}

		internal static void Resume(Coroutine coroutine)
		{
			coroutines.Remove(coroutine);
			if (coroutine.routine.MoveNext())
			{
				var wait = coroutine.routine.Current as WaitForSeconds;
				coroutine.due = time + (wait != null ? wait.seconds : 0f);
				coroutines.Add(coroutine);
			}
		}

		// Calls a parameterless method of the behaviour by name, public or not, if it has one.
		internal static object Call(Component target, string methodName)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			try
			{
				return method == null ? null : method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float due;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
