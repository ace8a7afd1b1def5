// Stand-in for Unity's engine: the player loop and Unity's messages. Engine.Frame is the
// stand-in's own call that takes the place of the engine's loop.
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
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static double time;
		internal static int frameCount;

		/// <summary>
		/// One frame: Start before a behaviour's first Update, Update, coroutines, then the
		/// destroys asked for during the frame.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			frameCount++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			foreach (var behaviour in LiveBehaviours())
			{
				if (behaviour.started || !behaviour) continue;
				behaviour.started = true;
				if (Send(behaviour, "Start") is IEnumerator routine) StartCoroutine(behaviour, routine);
			}
			// Only Update is sent. Unity's player loop also sends FixedUpdate and LateUpdate,
			// which no behaviour receives here.
			foreach (var behaviour in LiveBehaviours())
				if (behaviour) Send(behaviour, "Update");
			foreach (var coroutine in coroutines.ToArray())
			{
				if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy) coroutine.done = true;
				else if (frameCount > coroutine.frame && time >= coroutine.resumeAt) Step(coroutine);
			}
			coroutines.RemoveAll(c => c.done);
			FlushDestroys();
		}

		/// <summary>
		/// The app going to the background (true) or coming back (false).
		/// </summary>
		public static void Pause(bool paused)
		{
			foreach (var behaviour in LiveBehaviours()) Send(behaviour, "OnApplicationPause", paused);
		}

		/// <summary>
		/// Empties the scene, the assets and the clock, for the next test.
		/// </summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			pendingDestroys.Clear();
			coroutines.Clear();
			Resources.assets.Clear();
			Shader.shaders.Clear();
			Input.acceleration = Vector3.zero;
			Array.Clear(Input.buttons);
			time = 0;
			frameCount = 0;
			Time.deltaTime = 0;
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			return objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && b.awoken).ToList();
		}

		/// <summary>
		/// Calls a message method by name, private ones and those of base classes included.
		/// </summary>
		internal static object Send(MonoBehaviour behaviour, string methodName, params object[] args)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
				if (method == null) continue;
				try
				{
					return method.Invoke(behaviour, args);
				}
				catch (TargetInvocationException e)
				{
					// An exception from a message escapes and stops the frame here, whereas Unity
					// logs it and carries on with the other behaviours.
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			return null;
		}

		internal static void Awaken(Component component)
		{
			if (!(component is MonoBehaviour behaviour)) return;
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled && behaviour && behaviour.gameObject.activeInHierarchy) Send(behaviour, "OnEnable");
		}

		internal static void SendActivation(GameObject go, bool active)
		{
			foreach (var component in go.components.ToArray())
			{
				if (active) Awaken(component);
				else if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled) Send(behaviour, "OnDisable");
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.active) SendActivation(child.gameObject, active);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = owner, routine = routine };
			Step(coroutine);
			if (!coroutine.done) coroutines.Add(coroutine);
			return coroutine;
		}

		static void Step(Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext())
			{
				coroutine.done = true;
				return;
			}
			coroutine.frame = frameCount;
			// Any yielded value other than WaitForSeconds waits just one frame. Unity would
			// instead wait for a yielded Coroutine or IEnumerator to finish.
			coroutine.resumeAt = time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		static void FlushDestroys()
		{
			var destroys = pendingDestroys.ToArray();
			pendingDestroys.Clear();
			foreach (var obj in destroys)
			{
				if (obj is Component component && !(obj is Transform))
				{
					component.gameObject.components.Remove(component);
					component.destroyed = true;
				}
				else if (obj is GameObject go)
				{
					go.transform.SetParent(null);
					DestroyNow(go);
				}
				else obj.destroyed = true;
			}
		}

		static void DestroyNow(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (var component in go.components) component.destroyed = true;
			foreach (var child in go.transform.children) DestroyNow(child.gameObject);
		}

		/// <summary>
		/// Takes an object out of the scene, as an asset that is only instantiated.
		/// </summary>
		internal static void MakeAsset(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (var child in go.transform.children) MakeAsset(child.gameObject);
		}

		internal static GameObject Clone(GameObject original)
		{
			var clone = CloneTree(original, null);
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = original.transform.position;
			if (clone.activeInHierarchy) SendActivation(clone, true);
			return clone;
		}

		static GameObject CloneTree(GameObject original, Transform parent)
		{
			var clone = new GameObject(original.name) { active = original.active, tag = original.tag };
			var from = original.transform;
			clone.transform.SetParent(parent);
			clone.transform.localPosition = from.localPosition;
			clone.transform.localScale = from.localScale;
			clone.transform.localRotation = from.localRotation;
			clone.transform.eulerAngles = from.eulerAngles;
			foreach (var component in original.components)
				if (!(component is Transform)) clone.components.Add(component.CloneTo(clone));
			foreach (var child in from.children) CloneTree(child.gameObject, clone.transform);
			return clone;
		}

		/// <summary>
		/// Fills null fields of a [Serializable] class type, public or [SerializeField], with new
		/// instances, as Unity's serializer does. Dictionaries and other generic types stay null.
		/// </summary>
		internal static void FillSerializable(object target, int depth)
		{
			if (depth > 8) return;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var type = target.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				foreach (var field in type.GetFields(flags))
				{
					var fieldType = field.FieldType;
					bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
					if (!serialized || field.IsDefined(typeof(NonSerializedAttribute)) || field.GetValue(target) != null) continue;
					// List and array fields stay null here, whereas Unity's serializer gives them
					// empty instances.
					if (!fieldType.IsClass || fieldType.IsGenericType || fieldType.IsArray || fieldType == typeof(string)) continue;
					if (typeof(Object).IsAssignableFrom(fieldType) || !fieldType.IsDefined(typeof(SerializableAttribute), false)) continue;
					var value = Activator.CreateInstance(fieldType, true);
					field.SetValue(target, value);
					FillSerializable(value, depth + 1);
				}
			}
		}
	}
}
