// Stand-in for Unity's engine: a scene object with its transform and components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		internal bool active = true;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return inScene && !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Sends OnEnable (with Awake the first time) or OnDisable down the hierarchy when the
		/// object's active state in the hierarchy changes.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			bool wasActive = activeInHierarchy;
			active = value;
			if (activeInHierarchy != wasActive) Engine.SendActivation(this, value);
		}

		public T AddComponent<T>() where T : Component
		{
			var component = System.Activator.CreateInstance<T>();
			component.gameObject = this;
			Engine.FillSerializable(component, 0);
			components.Add(component);
			if (activeInHierarchy) Engine.Awaken(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Components on this object and its descendants, skipping inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.active) return;
			found.AddRange(go.components.OfType<T>());
			foreach (var child in go.transform.children) Collect(child.gameObject, found);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		public void SendMessage(string methodName)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
				Engine.Send(behaviour, methodName);
		}
	}
}
