using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The plane that the casters' 2D shadows fall on; drawing them is the renderer's part.
/// </summary>
public class Shadow2DPlane : MonoBehaviour
{
	public List<Shadow2DCaster> casters = new List<Shadow2DCaster>();

	public void AddCaster(Shadow2DCaster caster)
	{
		casters.Add(caster);
	}

	public void RemoveCaster(Shadow2DCaster caster)
	{
		casters.Remove(caster);
	}
}
