/*
 * Passes mouse-button queries straight through to Unity's Input.
 */
using UnityEngine;

public static class InputMT
{
	public static bool GetMouseButton(int button)
	{
		return Input.GetMouseButton(button);
	}
}
