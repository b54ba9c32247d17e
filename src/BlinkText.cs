using UnityEngine;
using System.Collections;

[System.Serializable]
public class BlinkText : MonoBehaviour
{
	public float interval = 0.5f;
	public Transform textAnchor;
	
	public BlinkText() {}
	
	public IEnumerator Start ()
	{
		while (true)
		{
			// Whichever of this renderer and the anchor's renderer is on gets toggled, so the two
			// alternate each interval as long as they start in opposite states.
			Transform t = renderer.enabled ? textAnchor : transform;
			t.GetComponent<Renderer>().enabled = !t.GetComponent<Renderer>().enabled;
			yield return new WaitForSeconds (interval);
		}
	}
}
