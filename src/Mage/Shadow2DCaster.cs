/*
 * A component that holds only a reference to its Shadow2DPlane.
 */
using UnityEngine;

public class Shadow2DCaster : MonoBehaviour
{
	public Shadow2DPlane ShadowPlane;
}
