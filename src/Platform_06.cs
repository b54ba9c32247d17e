/*
 * Waits 4.1 s, then moves the platform along path1 with iTween.PointOnPath while tilting it
 * further, up to 90 angle units. After that it keeps tilting in place until angle reaches 180.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public partial class Platform_06 : MonoBehaviour {
	private float smoothTime = 0.01f;
	public Transform[] path1;
	public IEnumerator move_platform () {
		float angle = 0;
		float pathpos = 0;
		yield return new WaitForSeconds(4.1f);
		while (pathpos < 1) {
			if (angle < 90) angle += Time.deltaTime * 100;
			transform.rotation = Quaternion.EulerAngles(-30 - angle/4, 0, 90);
			// Eases pathpos 1% toward 1.2 each frame. Aiming past 1 makes the loop end:
			// 1.2(1−0.99ⁿ) ≥ 1 after about 179 frames.
			pathpos = Mathf.Lerp (pathpos, 1.2f, smoothTime);
			transform.position = iTween.PointOnPath(path1, pathpos);
			yield return new WaitForEndOfFrame();
		}
		while (angle < 180) {
			angle += Time.deltaTime * 20;
			transform.rotation = Quaternion.EulerAngles(-50 + angle/10, 0, 90);
			yield return new WaitForEndOfFrame();
		}
	}

	public IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
