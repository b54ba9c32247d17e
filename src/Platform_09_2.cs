/*
 * Sets the rigidbody mass to ten million in Awake. Then, after half a second, it spins the
 * platform about y at 100 per second for 200 physics steps.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public class Platform_09_2 : MonoBehaviour {
	private float smoothTime = 0.01f;
	public void Awake () {
		rigidbody.mass = 10000000;
	}
	public IEnumerator move_platform () {
    	int counter = 0;
		yield return new WaitForSeconds(0.5f);
    	while (true) {
      		if (counter < 200) counter += 1; else break;
      		transform.Rotate(0,Time.deltaTime * 100,0);
		yield return new WaitForFixedUpdate();
    }
}

	public IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
