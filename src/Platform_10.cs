/*
 * Plays a scripted motion over 2350 physics steps, chosen by counter. The platform eases x toward
 * 5.25, then rolls while sliding left, then rolls alone. Next it eases x toward 13 while yawing,
 * and last it keeps easing toward 13.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public class Platform_10 : MonoBehaviour {
	private float smoothTime = 0.01f;
	public float ___smoothTime() { return smoothTime; }
	public void ___smoothTime(float value) { smoothTime = value; }
	public IEnumerator move_platform () {
		int counter = 0;
		while (counter < 2350) {
			if (counter < 1300) {
				Vector3 pos = transform.localPosition;
				// Each step closes smoothTime (1%) of the remaining gap, so x nears 5.25 without
				// reaching it.
				pos.x = Mathf.Lerp(transform.localPosition.x, 5.25f, smoothTime);
				transform.localPosition = pos;
			}
			// The bounds are strict, so steps 1300, 1620, 1860 and 2290 match no branch and leave
			// the platform still.
			if (counter > 1300 && counter < 1620) {
				transform.Rotate(Vector3.forward * Time.deltaTime * 100);
				transform.Translate(Vector3.left * Time.deltaTime * 10);
			}
			if (counter > 1620 && counter < 1860) transform.Rotate(Vector3.forward * Time.deltaTime * 60);
			if (counter > 1860 && counter < 2290) {
				Vector3 pos = transform.localPosition;
				pos.x = Mathf.Lerp(transform.localPosition.x, 13, smoothTime);
				transform.localPosition = pos;
				transform.Rotate(0, Time.deltaTime * 50, 0);
			}
			if (counter > 2290 && counter < 2350) {
				Vector3 pos = transform.localPosition;
				pos.x = Mathf.Lerp(transform.localPosition.x, 13, smoothTime);
				transform.localPosition = pos;
			}
			counter += 1;
		yield return new WaitForFixedUpdate();
		}
	}

	public IEnumerator Main () {
		return new CompilerGenerated.Main___generator108_Enumerator(this);
	}
}
