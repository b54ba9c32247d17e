using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class BlinkText : MonoBehaviour
{
	public float interval = 0.5f;
	public Transform textAnchor;
	
	public BlinkText() {}
	
	/// <summary>
	/// On an object with a GUIText the text blinks at its anchor; otherwise this renderer and the
	/// anchor's alternate.
	/// </summary>
	public IEnumerator Start ()
	{
		return guiText ? BlinkGUIText() : BlinkRenderers();
	}
	
	public IEnumerator BlinkRenderers ()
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
