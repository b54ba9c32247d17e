/*
 * Steps the music track option through 1 to 4 with wraparound and shows one of four textures.
 * Through GameManager.music_track_change it assigns the matching clip and starts it when sound
 * allows. Each click also saves the choice under "opt_music".
 */
using System;
using UnityEngine;

[Serializable]
public	class opt_music : UnityEngine.MonoBehaviour
{
	public	UnityEngine.Texture2D item1;

	public	UnityEngine.Texture2D item2;

	public	UnityEngine.Texture2D item3;

	public	UnityEngine.Texture2D item4;

	public	UnityEngine.GUITexture item_gui;

	public void Start()
	{
		int choice = GameManager.opt_music;
		if (choice == 1)
			item_gui.texture = item1;
		else if (choice == 2)
			item_gui.texture = item2;
		else if (choice == 3)
			item_gui.texture = item3;
		else if (choice == 4)
			item_gui.texture = item4;
		// Reapplies the saved track when this screen opens. It starts playback only if opt_sound
		// is 2 or 3 and the music is not already playing.
		GameManager.instance.music_track_change();
	}
	
	public void OnMouseUp()
	{
		if (this.guiTexture.name == "car_left")
			GameManager.opt_music -= 1;
		if (this.guiTexture.name == "car_right")
			GameManager.opt_music += 1;
		// For example, 1 moved left becomes 0 and wraps to 4, so Track4 is selected.
		if (GameManager.opt_music < 1)
			GameManager.opt_music = 4;
		if (GameManager.opt_music > 4)
			GameManager.opt_music = 1;
		
		int choice = GameManager.opt_music;
		if (choice == 1)
			item_gui.texture = item1;
		else if (choice == 2)
			item_gui.texture = item2;
		else if (choice == 3)
			item_gui.texture = item3;
		else if (choice == 4)
			item_gui.texture = item4;
		// The clip switches before the value is saved. If sound mode forbids music, the clip
		// changes but nothing plays.
		GameManager.instance.music_track_change();
		
		PlayerPrefs.SetInt("opt_music", GameManager.opt_music);
	}
}
