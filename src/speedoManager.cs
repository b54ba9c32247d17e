/*
 * Shows the absolute value of GameManager.speedoRPM, capped at 100, as three padded digits. It
 * also drives a bar texture frame at half that value.
 */
using System;
using UnityEngine;

[Serializable]
public	class speedoManager : UnityEngine.MonoBehaviour
{
	public	UnityEngine.GUIText speedotxt;
	
	public void Update()
	{
		// The sign is dropped before truncating, so -42.7 shows 42.
		int mph = (int)Mathf.Abs(GameManager.speedoRPM);
		if (mph > 100)
			mph = 100;
		// Pads to three digits: 7 shows "007" and 100 shows "100".
		speedotxt.text = mph.ToString().PadLeft(3, '0');
		// Frames run from 0 to 50. For example, 73 gives frame 36 by integer division.
		int bar = mph / 2;
		Texture barTexture = transform.guiTexture.texture;
		barTexture.GetType().GetProperty("frame").SetValue(barTexture, bar, null);
	}
}
