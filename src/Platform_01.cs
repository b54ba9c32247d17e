/*
 * Spins the object about its local z axis at 31 degrees per second, stepped in FixedUpdate.
 */
using System;
using UnityEngine;

[Serializable]
public	class Platform_01 : UnityEngine.MonoBehaviour
{
	public void FixedUpdate()
	{
		transform.Rotate((Vector3.forward * Time.deltaTime) * 31);
	}
}
