/*
 * Places the puncher at a fixed world position. Whatever enters its trigger plays the root
 * animation and has its root rigidbody's z velocity set to -50. move_puncher shifts it along local
 * z.
 */
using System;
using UnityEngine;

[Serializable]
public	class Level4_Punch : UnityEngine.MonoBehaviour
{
	private	bool punching = false;
	
	public void Start()
	{
		transform.position = new Vector3(-26.43706f, -6.104779f, 52.62513f);
	}
	
	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		transform.root.animation.Play();
		int punch = -50;
		// Only z changes, so the object's x and y velocity carry through the punch.
		Vector3 velocity = other.transform.root.rigidbody.velocity;
		velocity.z = punch;
		other.transform.root.rigidbody.velocity = velocity;
	}
	
	public void move_puncher(object m)
	{
		// Subtracts m from the local z. For example, z 10 with m 2.5 gives 7.5. A value that
		// cannot be converted to float throws.
		float newZ = transform.localPosition.z - Convert.ToSingle(m);
		UnityEngine.Vector3 vec = transform.localPosition;
		vec.z = newZ;
		transform.localPosition = vec;
	}
}
