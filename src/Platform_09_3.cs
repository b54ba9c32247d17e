/*
 * move_platform spins the platform about y at 199 per second, one step per physics update. Main
 * returns an enumerator built from this instance.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public class Platform_09_3 : MonoBehaviour {
	private float smoothTime = 0.01f;
	public float ___smoothTime() { return smoothTime; }
	public void ___smoothTime(float value) { smoothTime = value; }
	public IEnumerator move_platform () {

  		// The loop has no exit; it runs until the coroutine is stopped or the object is destroyed.
  		while (true) {
   		   transform.Rotate(0,Time.deltaTime * 199,0);
  		  yield return new WaitForFixedUpdate();
    }
}

	public IEnumerator Main () {
		return new CompilerGenerated.Main___generator106_Enumerator(this);
	}
}
