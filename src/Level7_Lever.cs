/*
 * A trigger-driven lever that opens or closes a gate. When something enters the trigger, the lever
 * animation and sound play, and the sound only plays if GameManager allows sfx. A coroutine then
 * swings the lever and plays the gate animation. triggerOK blocks new entries until that coroutine
 * ends and 0.25 s more pass. lever records which way the gate was last moved.
 */
using System.Collections;
using UnityEngine;

[System.Serializable()]
public class Level7_Lever : MonoBehaviour {
	public Collider ignore;
	public GameObject gate;
	public GameObject leverGO;
	public AudioClip leverSound;
	public AudioClip gateSound;
	private bool lever = false;
	/// <summary>
	/// Cleared on entry and set back only at the end of openGate or closeGate, so entries during a
	/// swing are ignored.
	/// </summary>
	private bool triggerOK = true;
	public bool ___lever() { return lever; }
	public void ___lever(bool value) { lever = value; }
	public void ___triggerOK(bool value) { triggerOK = value; }
	public void Start () {
		// Keeps the ignore collider from colliding with this trigger, so it never starts the
		// lever.
		Physics.IgnoreCollision(ignore, collider);
	}
	
	public void OnTriggerEnter (Collider collision) {
		if (triggerOK) {
			triggerOK = false;
			if (!lever) {
				leverGO.animation.Play("Lever_Down");
				audio.clip = leverSound;
				if (GameManager.instance.can_sfx()) {
					audio.Play();
				}
				StartCoroutine(openGate());
			} else {
				leverGO.animation.Play("Lever_Up");
				audio.clip = leverSound;
				if (GameManager.instance.can_sfx()) {
					audio.Play();
				}
				StartCoroutine(closeGate());
			}
		}
	}
	
	public void OnTriggerExit (Collider collision) {
	}
	
	public IEnumerator openGate () {
		// The lever stays still for 1.1 s while its animation and sound run.
		yield return new WaitForSeconds(1.1f);
		float angle = 90.0f;
		bool playGate = false;
    	while (true) {
    	
        	if (playGate) {
        		gate.animation.Play("gate_Open");
        		break;
        	}
        	// angle falls 90 per second from 90. Once it drops below 15 (about 0.83 s), the next
        	// frame plays gate_Open and leaves the loop.
        	angle -= Time.deltaTime*90;
      		// Quaternion.EulerAngles reads radians, so angle/6 is used as a radian pitch.
      		leverGO.transform.rotation = Quaternion.EulerAngles(angle/6, 0, 0);
    	  	if (angle < 15) playGate = true;
    	yield return null;
    	}
    	// lever flips only after the swing finishes, so the next entry takes the other branch.
    	lever = true;
    	yield return new WaitForSeconds(0.25f);
    	triggerOK = true;
	}
	
	public IEnumerator closeGate () {
		yield return new WaitForSeconds(0.83f);
		float angle = 0.0f;
		bool playGate = true;
    	while (true) {
        	// gate_Close is called every frame until angle passes 85. The loop then stops once
        	// angle passes 90, about 1 s.
        	if (playGate) {
        		gate.animation.Play("gate_Close");
        	}
        	angle += Time.deltaTime*90;
      		leverGO.transform.rotation = Quaternion.EulerAngles(angle/6, 0, 0);
    	  	if (angle > 85) playGate = false;
    	  	if (angle > 90) break;
    	yield return null;
    	}
    	lever = false;
    	yield return new WaitForSeconds(0.25f);
    	triggerOK = true;
	}

	public void Main () {
	}
}
