/*
 * After half a second, spins the platform about y at 100 per second for exactly 200 physics steps,
 * then ends.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public class Platform_09_1 : MonoBehaviour {
	private float smoothTime = 0.01f;
	public IEnumerator move_platform () {
    	int counter = 0;
		yield return new WaitForSeconds(0.5f);
    	while (true) {
      		// The counter is checked before rotating, so 200 rotations happen before the break.
      		if (counter < 200) counter += 1; else break;
      		transform.Rotate(0,Time.deltaTime * 100,0);
		yield return new WaitForFixedUpdate();
    }
}

	public IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
