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
			// This renderer toggles and the anchor's takes the other state, so the two alternate
			// each interval.
			renderer.enabled = !renderer.enabled;
			textAnchor.GetComponent<Renderer>().enabled = !renderer.enabled;
			yield return new WaitForSeconds (interval);
		}
	}
}
