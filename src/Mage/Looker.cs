/*
 * A component that only holds a reference to a Transform.
 */
using UnityEngine;

public class Looker : MonoBehaviour
{
	public Transform lookObject;
}
