/*
 * Waits 1.8 s, then spins the platform about y at 50 per second for 900 physics steps. It then
 * zeroes the local x and spins 1500 more steps at 30.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public class Platform_07 : MonoBehaviour {
	private float smoothTime = 0.01f;
	public IEnumerator move_platform () {
		yield return new WaitForSeconds(1.8f);
		int counter = 0;
		while (counter < 900) {
			transform.Rotate(0,Time.deltaTime * 50,0);
			counter += 1;
			yield return new WaitForFixedUpdate();
		}
		counter = 0;
		// Snaps the platform to x = 0 in its parent's space before the slower spin starts.
		Vector3 localPos = transform.localPosition;
		localPos.x = 0;
		transform.localPosition = localPos;
		while (counter < 1500) {
			transform.Rotate(0,Time.deltaTime * 30,0);
			counter += 1;
		yield return new WaitForFixedUpdate();
		}
	}

	public IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
