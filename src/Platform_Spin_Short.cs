/*
 * Each frame builds a fresh absolute rotation. The pitch is fixed and the roll falls 9 units per
 * second, read as radians by EulerAngles.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public class Platform_Spin_Short : MonoBehaviour {
	private float smoothTime = 0.01f;
	public IEnumerator move_platform () {
    	float counter = 0.0f;
		float angle = 0;
    	while (true) {
			counter = Mathf.Lerp (counter, 9, smoothTime);
      		angle += Time.deltaTime * 9;
      		// Computed from scratch each frame, so no rotation builds up from earlier frames.
      		transform.rotation = Quaternion.EulerAngles(9,0, -20-angle);
		yield return new WaitForEndOfFrame();
    }
}

	public IEnumerator Main () {
		return new CompilerGenerated.Main___generator112_Enumerator(this);
	}
}
