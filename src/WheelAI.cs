/*
 * Logs each collision's collider name and the game time to the console.
 */
using UnityEngine;

[System.Serializable()]
public class WheelAI : MonoBehaviour {
	public void OnCollisionEnter (Collision collision) {
		Debug.Log(("wheel hit: " + collision.collider.name) + ("   " + Time.time));
	}

	public void Main () {
	}
}
