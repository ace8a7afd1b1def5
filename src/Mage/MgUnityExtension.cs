using UnityEngine;

public static class MgUnityExtension
{
	/// <summary>
	/// The direct child of that name, or null.
	/// </summary>
	public static GameObject FindChild(this GameObject parent, string name)
	{
		for (int index = 0; index < parent.transform.childCount; index++)
		{
			var child = parent.transform.GetChild(index);
			if (child.name == name)
			{
				return child.gameObject;
			}
		}
		return null;
	}
}
