using System.Collections;
using UnityEngine;

[System.Serializable()]
public class Platform_09_3 : MonoBehaviour {
	private float smoothTime = 0.01f;
	public IEnumerable move_platform () {

  		// This never ends, so it spins for as long as the coroutine runs.
  		while (true) {
   		   transform.Rotate(0,Time.deltaTime * 199,0);
  		  yield return new WaitForFixedUpdate();
    }
}

	public IEnumerable Main () {
		yield break;
	}
}
