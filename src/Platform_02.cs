/*
 * Spins the object about its local z axis in the negative direction at 17 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public	class Platform_02 : UnityEngine.MonoBehaviour
{
	public void FixedUpdate()
	{
		transform.Rotate(-Vector3.forward * Time.deltaTime * 17);
	}
}
