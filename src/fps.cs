/*
 * Shows average frames per second in this object's GUIText, refreshed every updateInterval
 * seconds. The counter freezes while GameManager.pausing is set, and the F key toggles the
 * display.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUIText))]
public	class fps : MonoBehaviour
{
	private	float accum = 0f;

	private	int frames = 0;

	private	float timeleft;

	public	float updateInterval = 0.5f;

	public void Start()
	{
		timeleft = updateInterval;
	}
	
	public void Update()
	{
		if (!GameManager.pausing)
		{
			timeleft -= Time.deltaTime;
			// Adds each frame's instantaneous rate, scaled by timeScale, so a slowed game reads
			// lower.
			accum += Time.timeScale / Time.deltaTime;
			frames += 1;
			if (!(timeleft > 0.0f))
			{
				// Averages the summed rates. For example, 30 frames whose rates add to 1800 show
				// "60".
				guiText.text = "" + (accum / frames).ToString("f0");
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
			}
			// The key is only checked while not pausing, so F does nothing during a pause.
			if (Input.GetKeyDown("f"))
				guiText.enabled = !guiText.enabled;
		}
	}
}
