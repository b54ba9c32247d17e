/*
 * Plays a hang-time clip on the trike when sound effects are on, lowering the music to 0.22 while
 * the clip plays and then restoring it to 0.65.
 */
using UnityEngine;
using System.Collections;

public partial class CarTrike
{
	public IEnumerator playHangtime(object clip)
	{
		if (GameManager.instance.can_sfx())
		{
			audio_hangtime.audio.clip = (AudioClip)clip;
			GameManager.instance.music_volume(0.22f);
			audio_hangtime.audio.Play();
			while (audio_hangtime.audio.isPlaying)
			{
				yield return null;
			}
			GameManager.instance.music_volume(0.65f);
		}
	}
}
