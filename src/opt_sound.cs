/*
 * Steps the sound mode through 0 to 3 with wraparound and shows one of four textures. Each click
 * starts or stops the music to match and saves the mode under "opt_sound". GameManager.can_sfx and
 * can_music read the same value.
 */
using System;
using UnityEngine;

[Serializable]
public	class opt_sound : UnityEngine.MonoBehaviour
{
	public	UnityEngine.Texture2D item1;

	public	UnityEngine.Texture2D item2;

	public	UnityEngine.Texture2D item3;

	public	UnityEngine.Texture2D item4;

	public	UnityEngine.GUITexture item_gui;

	public void Start()
	{
		int choice = GameManager.opt_sound;
		// Textures are offset by one from the mode: item1 is for mode 0 and item4 is for mode 3.
		if (choice == 0)
			item_gui.texture = item1;
		else if (choice == 1)
			item_gui.texture = item2;
		else if (choice == 2)
			item_gui.texture = item3;
		else if (choice == 3)
			item_gui.texture = item4;
	}
	
	public void OnMouseUp()
	{
		if (this.guiTexture.name == "car_left")
			GameManager.opt_sound -= 1;
		if (this.guiTexture.name == "car_right")
			GameManager.opt_sound += 1;
		// For example, 3 moved right becomes 4 and wraps to 0, which stops the music.
		if (GameManager.opt_sound < 0)
			GameManager.opt_sound = 3;
		if (GameManager.opt_sound > 3)
			GameManager.opt_sound = 0;
		
		int choice = GameManager.opt_sound;
		if (choice == 0)
		{
			item_gui.texture = item1;
			// Modes 0 and 1 stop the music and modes 2 and 3 start it, matching can_music, which
			// allows music only above 1. music_start checks the new mode itself.
			GameManager.instance.music_stop();
		}
		else if (choice == 1)
		{
			item_gui.texture = item2;
			GameManager.instance.music_stop();
		}
		else if (choice == 2)
		{
			item_gui.texture = item3;
			GameManager.instance.music_start();
		}
		else if (choice == 3)
		{
			item_gui.texture = item4;
			GameManager.instance.music_start();
		}
		
		PlayerPrefs.SetInt("opt_sound", GameManager.opt_sound);
	}
}
