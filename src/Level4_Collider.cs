/*
 * When something hits this collider while the linked Level4_Paddles flag is set, it launches the
 * hit object's root rigidbody backward and upward, then clears the flag so one trigger gives one
 * launch.
 */
using System;
using UnityEngine;

[Serializable]
public	class Level4_Collider : UnityEngine.MonoBehaviour
{
	public	Level4_Paddles padd;
	
	public void OnCollisionEnter(UnityEngine.Collision collision)
	{
		if (padd.paddles)
		{
			int punch = -20;
			// Only z becomes -20 and y becomes 10. The x velocity is kept. Each axis is written
			// through a copy because velocity is a struct.
			Vector3 punchVelocity = collision.transform.root.rigidbody.velocity;
			punchVelocity.z = punch;
			collision.transform.root.rigidbody.velocity = punchVelocity;
			int up = 10;
			Vector3 upVelocity = collision.transform.root.rigidbody.velocity;
			upVelocity.y = up;
			collision.transform.root.rigidbody.velocity = upVelocity;
			// Clearing the flag means later hits do nothing until the paddle trigger is entered
			// again.
			padd.paddles = false;
		}
	}
}
