// Stand-in for the Unity engine (not Unity's code): the phone's Java side, which only prints each call and answers default values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}

	/// <summary>
	/// A Java object with no Java behind it: each Call is printed as "[android] method(arg, arg)" and kept in
	/// Calls; it answers what the host set in Answers (the device's state, e.g. "isNetworkConnected"), else default(T),
	/// or a new plain object where an AndroidJavaObject is asked for. Billing therefore completes no purchase and nothing
	/// calls back. A call repeated each frame (a poll) is printed once until another call comes between.
	/// </summary>
	public class AndroidJavaObject
	{
		/// <summary>Every call printed so far, without the "[android] " prefix (the host clears it on Start).</summary>
		public static readonly List<string> Calls = new List<string>();

		/// <summary>The device's answers that the host sets by method name; others answer default(T).</summary>
		public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

		private readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Print(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Print(methodName, args);
			return Answer<T>(methodName);
		}

		public T Get<T>(string fieldName)
		{
			return Answer<T>(fieldName);
		}

		public override string ToString()
		{
			return className;
		}

		protected static T Answer<T>(string name)
		{
			object answer;
			if (Answers.TryGetValue(name, out answer))
			{
				return (T)answer;
			}
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
		}

		private static void Print(string methodName, object[] args)
		{
			string line = methodName + "(" + string.Join(", ", args ?? new object[0]) + ")";
			if (Calls.Count == 0 || Calls[Calls.Count - 1] != line)
			{
				Console.Out.WriteLine("[android] " + line);
			}
			Calls.Add(line);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		/// <summary>A static field: a plain object (e.g. "currentActivity") or default(T).</summary>
		public T GetStatic<T>(string fieldName)
		{
			return Answer<T>(fieldName);
		}
	}
}
