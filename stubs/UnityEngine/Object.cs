// Stand-in for Unity's engine: the base of every engine object, with Unity's "destroyed reads as
// null" comparison, deferred Destroy and Instantiate.
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object obj ? this == obj : other == null && !this; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Carried out at the end of the current frame, as Unity does.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.pendingDestroys.Add(obj);
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone((GameObject)original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}
	}
}
