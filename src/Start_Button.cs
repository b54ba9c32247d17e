/*
 * Starts a new run when clicked: clears every GameManager score, counter and power-up flag, picks
 * the game mode from this button's object name, marks the game running and loads the level chosen
 * by env_choice. A name matching no mode leaves gameMode as it was, though scores are still
 * cleared.
 */
using UnityEngine;

[System.Serializable]
public class Start_Button : MonoBehaviour
{
	public void OnMouseUp()
	{
		//reset setupbar
		GameManager.rotScore = 0; GameManager.bonScore = 0; GameManager.bon100 = 0; GameManager.bon500 = 0; GameManager.bon5000 = 0; GameManager.hangTime = 0; GameManager.hangTimeA = 0; GameManager.hangTimeI = 0; GameManager.gameTimer = 0; GameManager.superSpin = 0; GameManager.pausing = false; GameManager.colliding = false; GameManager.jumping = false; GameManager.resetting = false; GameManager.teleporting = false; GameManager.teleportingCam = false; GameManager.mirroring = false; GameManager.wheelsoff = 0; GameManager.countdowntogo = 3f; GameManager.gameRunning = false; GameManager.speedoRPM = 0f; GameManager.nitro = 1f; GameManager.nitroTime = 50f; 
		// Every power-up starts off, with three teleports in stock; the timed modes below set
		// gameTime and the gameTimer countdown to the same seconds, while crazy starts gameTimer
		// at 0.
		GameManager.nitroEnabled = false; GameManager.mirrorEnabled = false; GameManager.superjumpEnabled = false; GameManager.teleportEnabled = false; GameManager.teleports = 3; GameManager.car_spin = Quaternion.identity; GameManager.camcolliding = 0;

		//begin gamemodes here!
		//crazy
		if (this.name == "menu_crazy") { GameManager.gameMode = "crazy"; GameManager.gameTimer = 0; }
		//Time Attack 60
		if (this.name == "menu_timed_60") { GameManager.gameMode = "timed"; GameManager.gameTime = 60; GameManager.gameTimer = 60; }
		//Time Attack 120
		if (this.name == "menu_timed_120") { GameManager.gameMode = "timed"; GameManager.gameTime = 120; GameManager.gameTimer = 120; }
		//Time Attack 180
		if (this.name == "menu_timed_180") { GameManager.gameMode = "timed"; GameManager.gameTime = 180; GameManager.gameTimer = 180; }
		//Time Attack 360
		if (this.name == "menu_timed_360") { GameManager.gameMode = "timed"; GameManager.gameTime = 360; GameManager.gameTimer = 360; }

		//final bits and pieces
		GameManager.gameRunning = true;


		//launch proper environment
		switch (GameManager.env_choice)
		{
			// An env_choice outside 1 to 7 loads no scene, though gameRunning is already true.
			case 1: Application.LoadLevel("_Level1");
			break;
			case 2: Application.LoadLevel("_Level2");
			break;
			case 3: Application.LoadLevel("_Level3");
			break;
			case 4: Application.LoadLevel("_Level4");
			break;
			case 5: Application.LoadLevel("_Level5");
			break;
			case 6: Application.LoadLevel("_Level6");
			break;
			case 7: Application.LoadLevel("_Level7");
			break;
		}
	}
}
