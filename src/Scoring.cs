/*
 * Each frame copies GameManager's scores and counters into GUI texts. The two scores are
 * zero-padded to 8 digits and the rest to 2. Start shows or hides the FPS display by opt_fps.
 */
using UnityEngine;

[System.Serializable()]
public class Scoring : MonoBehaviour {
	public GUIText rotScore;
	public GUIText bonScore;
	public GUIText bon100;
	public GUIText bon500;
	public GUIText bon5000;
	public GUIText ht;
	public GUIText ht_A;
	public GUIText ht_I;
	public GUIText sspin;
	public GameObject gui_fps;

	public void Start () {
		// Any nonzero opt_fps shows the FPS display.
		if ((GameManager.opt_fps != 0)) {
			gui_fps.SetActiveRecursively(true);
		}
		else {
			gui_fps.SetActiveRecursively(false);
		}
	}

	public void Update () {
		DisplayScore();
	}

	public void DisplayScore () {
		rotScore.text = GameManager.rotScore.ToString().PadLeft(8, '0');
		bonScore.text = GameManager.bonScore.ToString().PadLeft(8, '0');
		// PadLeft only adds zeros: 7 shows as "07", and 123 stays "123".
		bon100.text = GameManager.bon100.ToString().PadLeft(2, '0');
		bon500.text = GameManager.bon500.ToString().PadLeft(2, '0');
		bon5000.text = GameManager.bon5000.ToString().PadLeft(2, '0');
		ht.text = GameManager.hangTime.ToString().PadLeft(2, '0');
		ht_A.text = GameManager.hangTimeA.ToString().PadLeft(2, '0');
		ht_I.text = GameManager.hangTimeI.ToString().PadLeft(2, '0');
		sspin.text = GameManager.superSpin.ToString().PadLeft(2, '0');
	}

	public void Main () {
	}
}
