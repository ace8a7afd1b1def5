using UnityEngine;

public class GlobalSingletonBehaviourStd<T> : MonoBehaviour where T : GlobalSingletonBehaviourStd<T>
{
	private static T _instance;

	/// <summary>
	/// The one live T, created on a GameObject of its own at first use.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}
}
