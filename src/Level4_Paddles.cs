/*
 * Any object entering this trigger plays the root's animation and raises the paddles flag that
 * Level4_Collider consumes.
 */
using System;
using UnityEngine;

[Serializable]
public	class Level4_Paddles : UnityEngine.MonoBehaviour
{
	public	bool paddles = false;
	
	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		transform.root.animation.Play();
		paddles = true;
	}
}
