/*
 * Lines this GUIText up horizontally with textAnchor, then blinks it until the coroutine is
 * stopped.
 */
using UnityEngine;
using System.Collections;

public partial class BlinkText
{
	public IEnumerator BlinkGUIText()
	{
		// Only the anchor's viewport x is copied, so the text keeps its own height on screen.
		Vector3 textPosition = Camera.main.WorldToViewportPoint(textAnchor.position);
		Vector3 position = transform.position;
		position.x = textPosition.x;
		transform.position = position;
		while (true)
		{
			// The text is hidden for one interval and shown for one, so each full blink takes two
			// intervals.
			guiText.enabled = false;
			yield return new WaitForSeconds(interval);
			guiText.enabled = true;
			yield return new WaitForSeconds(interval);
		}
	}
}
