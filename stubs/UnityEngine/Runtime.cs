// Stand-in for the Unity engine's runtime services (Time, Random, Debug, Application), its assets
// (Sprite, AudioClip) and sound (AudioSource), and its inspector attributes. What a player would
// see or hear goes to standard output, the log to standard error. Not the engine.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => Engine.step;
		public static float time => Engine.frame * Engine.step;
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
	}

	/// <summary>The stand-in stands for the phone that the game is made for.</summary>
	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void Quit() => Engine.quit = true;
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	/// <summary>A placeholder: it carries a name only.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	/// <summary>A placeholder: it carries a name only.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound: " + clip.name);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
		public Color color;
	}
}
