/*
 * Toggles the speedometer option between 0 and 1 with either GUI button and shows item1 or item2
 * to match. Each click saves the value under "opt_speedo", which GameManager.Awake loads.
 */
using System;
using UnityEngine;

[Serializable]
public	class opt_Speedo : UnityEngine.MonoBehaviour
{
	public	UnityEngine.Texture2D item1;

	public	UnityEngine.Texture2D item2;

	public	UnityEngine.GUITexture item_gui;

	public void Start()
	{
		// A saved value other than 0 or 1 leaves the scene's texture in place.
		int choice = GameManager.opt_speedo;
		if (choice == 0)
			item_gui.texture = item1;
		else if (choice == 1)
			item_gui.texture = item2;
	}
	
	public void OnMouseUp()
	{
		if (this.guiTexture.name == "car_left")
			GameManager.opt_speedo -= 1;
		if (this.guiTexture.name == "car_right")
			GameManager.opt_speedo += 1;
		// Either direction flips between 0 and 1. For example, 1 moved right becomes 2 and wraps
		// to 0.
		if (GameManager.opt_speedo < 0)
			GameManager.opt_speedo = 1;
		if (GameManager.opt_speedo > 1)
			GameManager.opt_speedo = 0;
		
		int choice = GameManager.opt_speedo;
		if (choice == 0)
			item_gui.texture = item1;
		else if (choice == 1)
			item_gui.texture = item2;
		
		PlayerPrefs.SetInt("opt_speedo", GameManager.opt_speedo);
	}
}
