// Stand-in for the phone's Java side as the Unity engine reaches it (AndroidJavaObject,
// AndroidJavaClass): the objects record the calls made on them; a static string field gives its
// name, an object result is a new stand-in object, and startActivity prints the intent it is given.
// The phone has only the apps in installedPackages (none unless a caller adds one): a launch intent
// for any other is null, as Android gives, and startActivity throws on a null intent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string description;
		readonly List<string> calls = new List<string>();
		public static readonly HashSet<string> installedPackages = new HashSet<string>();

		public AndroidJavaObject(string className, params object[] args) { description = className; }

		public T GetStatic<T>(string fieldName) => result<T>(fieldName);

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			if (methodName == "getLaunchIntentForPackage" && !installedPackages.Contains((string)args[0]))
				return default;
			return result<T>(methodName + " " + string.Join(" ", args));
		}

		public void Call(string methodName, params object[] args)
		{
			calls.Add(methodName + " " + string.Join(" | ", args));
			if (methodName == "startActivity")
				Console.WriteLine("startActivity " + (args.Cast<AndroidJavaObject>().Single() ?? throw new NullReferenceException("startActivity: the intent is null")));
		}

		static T result<T>(string name) => (T)(typeof(T) == typeof(string) ? (object)name : new AndroidJavaObject(name));

		public override string ToString() => string.Join("\n  ", calls.Prepend(description));

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
