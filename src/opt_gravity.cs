/*
 * Steps the gravity option through 1 to 4 with wraparound and shows one of four textures. Through
 * GameManager.adj_Steering it updates turnRestore on scene start and on each click, then saves the
 * level under "opt_gravity".
 */
using System;
using UnityEngine;

[Serializable]
public	class opt_gravity : UnityEngine.MonoBehaviour
{
	public	UnityEngine.Texture2D item1;

	public	UnityEngine.Texture2D item2;

	public	UnityEngine.Texture2D item3;

	public	UnityEngine.Texture2D item4;

	public	UnityEngine.GUITexture item_gui;

	public void Start()
	{
		int choice = GameManager.opt_gravity;
		if (choice == 1)
			item_gui.texture = item1;
		else if (choice == 2)
			item_gui.texture = item2;
		else if (choice == 3)
			item_gui.texture = item3;
		else if (choice == 4)
			item_gui.texture = item4;
		// Needs GameManager.instance to be set, that is, a GameManager has already run Awake. This
		// keeps turnRestore in step with the loaded level.
		GameManager.instance.adj_Steering();
	}
	
	public void OnMouseUp()
	{
		if (this.guiTexture.name == "car_left")
			GameManager.opt_gravity -= 1;
		if (this.guiTexture.name == "car_right")
			GameManager.opt_gravity += 1;
		// Wraps at both ends. For example, 4 moved right becomes 5 and then 1, which adj_Steering
		// turns into turnRestore 2.
		if (GameManager.opt_gravity < 1)
			GameManager.opt_gravity = 4;
		if (GameManager.opt_gravity > 4)
			GameManager.opt_gravity = 1;
		
		int choice = GameManager.opt_gravity;
		if (choice == 1)
			item_gui.texture = item1;
		else if (choice == 2)
			item_gui.texture = item2;
		else if (choice == 3)
			item_gui.texture = item3;
		else if (choice == 4)
			item_gui.texture = item4;
		// Called before saving, so the new tuning applies at once instead of waiting for the next
		// launch.
		GameManager.instance.adj_Steering();
		
		PlayerPrefs.SetInt("opt_gravity", GameManager.opt_gravity);
	}
}
