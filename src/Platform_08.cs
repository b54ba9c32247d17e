/*
 * Moves the platform along path1 from start to end, fast at first and slowing as it nears the end.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public partial class Platform_08 : MonoBehaviour {
	private float smoothTime = 0.01f;
	public Transform[] path1;
		
	public IEnumerator move_platform () {
		float pathpos = 0;
		while (pathpos < 1) {
			// pathpos closes 1% of its gap to 1.2 each frame, so it crosses 1 and the loop ends
			// after about 179 frames.
			pathpos = Mathf.Lerp (pathpos, 1.2f, smoothTime);
			transform.position = iTween.PointOnPath(path1, pathpos);
		yield return new WaitForEndOfFrame();
		}
	}

	public IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
