/*
 * Plays this object's sound and logs the game time on every collision.
 */
using UnityEngine;

[System.Serializable]
public class Bump : MonoBehaviour
{
	public Bump() {}
	
	public virtual void OnCollisionEnter (Collision collision)
	{
		audio.Play();
		Debug.Log ("Bump " + Time.time);
	}
}
