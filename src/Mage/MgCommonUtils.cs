using System;
using System.Collections.Generic;
using UnityEngine;

public static class MgCommonUtils
{
	/// <summary>
	/// The asset at subPath + assetName in Resources, or a new instance when there is none; ext
	/// names the file the editor would save it in.
	/// </summary>
	public static T CreateFromResources<T>(string subPath, string assetName, string ext) where T : ScriptableObject
	{
		var asset = Resources.Load<T>(subPath + assetName);
		return asset ? asset : ScriptableObject.CreateInstance<T>();
	}

	public static TValue SafeGet<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue fallback)
	{
		TValue value;
		return dictionary.TryGetValue(key, out value) ? value : fallback;
	}

	public static void SafeSet<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
	{
		dictionary[key] = value;
	}

	/// <summary>
	/// The line with the current time before it, for the log.
	/// </summary>
	public static string AddTime(this string line)
	{
		return DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
	}
}
