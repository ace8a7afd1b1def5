/*
 * A component whose mouse-down handler does nothing.
 */
using UnityEngine;

public class UAnal_PlayButton : MonoBehaviour {

	void OnMouseDown() {

	}
}
