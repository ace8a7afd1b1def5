// Stand-in for Unity's engine: time, input, platform, log, resources and attributes. Input and the
// resource table hold state that the host (the example or a test) fills in place of the device and
// the game's Resources folders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static readonly bool[] buttons = new bool[3];

		public static Vector3 acceleration { get; set; }

		public static bool GetMouseButton(int button) { return buttons[button]; }

		public static void SetMouseButton(int button, bool down) { buttons[button] = down; }
	}

	public enum RuntimePlatform { Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public sealed class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// The stand-in's own: puts an asset where the game's Resources folders would hold it. A
		/// GameObject leaves the scene and becomes a prefab.
		/// </summary>
		public static void Add(string path, Object asset)
		{
			if (asset is GameObject go) Engine.MakeAsset(go);
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out var asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			Debug.Log("Resources: unused assets unloaded");
			return new AsyncOperation { isDone = true };
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute { }

	/// <summary>
	/// There is no Android player here: each call is written to the log.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		readonly string _name;

		public AndroidJavaObject(string className) { _name = className; }

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + _name + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(_name + "." + fieldName) : default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android: " + _name + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
