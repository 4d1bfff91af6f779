// The start: the host's part that the engine would do. It loads the Menu scene, then takes typed
// clicks, "<object> <method> [number]", as the scenes' buttons would make them, and after each
// one runs frames until nothing waits and prints the screen.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Load("Menu");
		Console.Write(Screen());
		string line;
		while (!Engine.quit && !string.IsNullOrWhiteSpace(line = Console.ReadLine()))
		{
			try
			{
				Click(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
			}
			Engine.RunUntilIdle();
			if (!Engine.quit)
				Console.Write(Screen());
		}
	}

	/// <summary>Loads a scene as the engine does at its start.</summary>
	public static void Load(string scene)
	{
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.RunUntilIdle();
	}

	/// <summary>Calls the named public method of a component on the named object.</summary>
	public static void Click(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject target = GameObject.Find(words[0]) ?? throw new ArgumentException("no object " + words[0] + " on this screen");
		object[] args = words.Skip(2).Select(w => (object)int.Parse(w)).ToArray();
		Type[] types = args.Select(a => typeof(int)).ToArray();
		string name = words.ElementAtOrDefault(1) ?? "";
		(MonoBehaviour owner, MethodInfo method) = target.GetComponents<MonoBehaviour>().Select(b => (b, b.GetType().GetMethod(name, types))).FirstOrDefault(c => c.Item2 != null);
		if (method == null)
			throw new ArgumentException(words[0] + " has no method " + name + " with " + args.Length + " number(s)");
		try
		{
			method.Invoke(owner, args);
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}

	/// <summary>The scene's name, then each shown Text and Image.</summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("== " + Engine.scene + "\n");
		foreach (GameObject g in Engine.objects)
		{
			Text text = g.GetComponent<Text>();
			if (text && text.enabled)
				screen.AppendLine(g.name + ": " + text.text);
			Image image = g.GetComponent<Image>();
			if (image && image.enabled)
				screen.AppendLine(g.name + ": " + image.sprite?.name);
		}
		return screen.ToString();
	}
}
