// Stand-in for Unity's engine: position, scale and hierarchy. The position math leaves rotation out.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		/// <summary>
		/// Kept apart from localRotation here, unlike Unity, where eulerAngles reads and writes the
		/// rotation.
		/// </summary>
		Vector3 _eulerAngles;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				// Only world position survives reparenting here; Unity also adjusts localScale to
				// keep world scale.
				var world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform value)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent == null)
				{
					localPosition = value;
					return;
				}
				var scale = _parent.lossyScale;
				var offset = value - _parent.position;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		/// <summary>
		/// Each angle is kept in 0..360, as Unity reports it.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return _eulerAngles; }
			set { _eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}
	}
}
