// Stand-in for Unity's engine: components, behaviours, scripts and scriptable assets.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		/// <summary>
		/// The copy that Instantiate gives the clone: every field copied.
		/// </summary>
		internal virtual Component CloneTo(GameObject owner)
		{
			// Fields are shallow-copied. Unity's Instantiate deep-copies serialized data and
			// remaps references within the clone.
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled sends no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		internal override Component CloneTo(GameObject owner)
		{
			var copy = (MonoBehaviour)base.CloneTo(owner);
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			var asset = System.Activator.CreateInstance<T>();
			Engine.FillSerializable(asset, 0);
			return asset;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
