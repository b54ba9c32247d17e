/*
 * In Awake, sets the audio source to the spinner clip when GameManager allows sfx, and to silence
 * otherwise.
 */
using UnityEngine;

[System.Serializable()]
public class audioSpinnerSetup : MonoBehaviour {
	public AudioClip spinner;
	public AudioClip silence;

	public void Awake () {
		if (GameManager.instance.can_sfx()) {
			audio.clip = spinner;
		}
		else {
			audio.clip = silence;
		}
	}

	public void Main () {
	}
}
