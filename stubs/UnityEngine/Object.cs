// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour and coroutines): not the engine, only what the game's scripts call. A
// destroyed object compares equal to null; reading a component of it throws, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => this == other as Object;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.Destroy(obj);
	}

	public sealed class GameObject : Object
	{
		public string tag;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T[] GetComponents<T>()
		{
			if (destroyed)
				throw new InvalidOperationException("The object " + name + " has been destroyed but you are still trying to access it.");
			return components.OfType<T>().ToArray();
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

		/// <summary>The stand-in's objects have no children, so this finds the object's own component.</summary>
		public T GetComponentInChildren<T>() => GetComponent<T>();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	/// <summary>No parent: the local position is the position.</summary>
	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine);

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.routine == routine).ToList())
				c.Stop();
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Runs its first step at once; then each step when its wait is over: null waits one frame,
	/// WaitForSeconds simulated time, a Coroutine its end, and a nested IEnumerator runs inside it.
	/// </summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		readonly Stack<IEnumerator> running = new Stack<IEnumerator>();
		Coroutine waitingFor;
		int resumeFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			running.Push(routine);
			Engine.coroutines.Add(this);
			Step();
		}

		internal bool ready => waitingFor == null && Engine.frame >= resumeFrame;

		internal void Step()
		{
			try
			{
				while (running.Count > 0)
				{
					IEnumerator top = running.Peek();
					if (!top.MoveNext())
						running.Pop();
					else if (top.Current is IEnumerator nested)
						running.Push(nested);
					else if (!(top.Current is Coroutine other && other.done))
					{
						waitingFor = top.Current as Coroutine;
						// The first frame at which the wait is over; frames are a fixed step apart.
						resumeFrame = Engine.frame + (top.Current is WaitForSeconds wait ? Math.Max(1, (int)Math.Ceiling(wait.seconds / Time.deltaTime - 0.001)) : 1);
						return;
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			Stop();
			foreach (Coroutine waiter in Engine.coroutines.Where(c => c.waitingFor == this).ToList())
			{
				waiter.waitingFor = null;
				waiter.Step();
			}
		}

		internal void Stop()
		{
			done = true;
			Engine.coroutines.Remove(this);
		}
	}
}
