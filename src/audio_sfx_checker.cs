using UnityEngine;

[System.Serializable()]
public class audio_sfx_checker : MonoBehaviour {
	public void Start () {
		if (GameManager.instance.can_sfx()) {
			// With sfx on, this starts idle audio. With sfx off, it stops playing audio.
			if (!audio.isPlaying) {
				audio.Play();
			}
		} else if (audio.isPlaying) {
			audio.Stop();
		}
	}

	public void Main () {
	}
}
