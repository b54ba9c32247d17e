/*
 * Spins the object about its local z axis at 20 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public	class Platform_03 : UnityEngine.MonoBehaviour
{
	public void FixedUpdate()
	{
		transform.Rotate((Vector3.forward * Time.deltaTime) * 20);
	}
}
