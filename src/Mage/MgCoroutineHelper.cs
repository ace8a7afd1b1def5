/*
 * A coroutine that waits the given number of seconds and then calls the callback once.
 */
using System;
using System.Collections;
using UnityEngine;

public static class MgCoroutineHelper
{
	public static IEnumerator WaitThenCallback(float seconds, Action callback)
	{
		yield return new WaitForSeconds(seconds);
		callback();
	}
}
