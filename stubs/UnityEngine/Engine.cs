// Stand-in for the Unity engine's frame loop and scene manager: scenes are built by code that the
// host registers by name; a load, like Destroy, happens at the end of the frame. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Simulated seconds a frame.</summary>
		public const float step = 0.02f;
		public static int frame { get; private set; }
		public static string scene { get; private set; }
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Object> doomed = new List<Object>();
		internal static string nextScene;

		public static void AddScene(string name, Action build) => scenes[name] = build;

		static bool busy => coroutines.Count > 0 || doomed.Count > 0 || nextScene != null;

		/// <summary>Runs frames until nothing waits, or for at most the given simulated seconds.</summary>
		public static void RunUntilIdle(float seconds = 60)
		{
			float end = Time.time + seconds;
			while (busy && Time.time < end)
				Frame();
		}

		public static void Frame()
		{
			frame++;
			foreach (MonoBehaviour b in behaviours())
				call(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.ready)
					c.Step();
			while (doomed.Count > 0)
			{
				destroyNow(doomed[0]);
				doomed.RemoveAt(0);
			}
			if (nextScene != null)
			{
				string name = nextScene;
				nextScene = null;
				load(name);
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj)
				doomed.Add(obj);
		}

		static void load(string name)
		{
			foreach (GameObject g in objects.ToList())
				destroyNow(g);
			scene = name;
			scenes[name]();
			List<MonoBehaviour> all = behaviours();
			foreach (MonoBehaviour b in all)
				call(b, "Awake");
			foreach (MonoBehaviour b in all)
				call(b, "Start");
		}

		static void destroyNow(Object obj)
		{
			if (obj is GameObject g && g)
			{
				foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
				{
					call(b, "OnDestroy");
					foreach (Coroutine c in coroutines.Where(c => c.owner == b).ToList())
						c.Stop();
				}
				foreach (Component c in g.components)
					c.destroyed = true;
				objects.Remove(g);
			}
			obj.destroyed = true;
		}

		static List<MonoBehaviour> behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

		/// <summary>Calls a message such as Awake; an exception is logged, as the engine does.</summary>
		static void call(MonoBehaviour b, string message)
		{
			try
			{
				b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
	}
}
