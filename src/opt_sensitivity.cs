/*
 * Steps steering sensitivity through 1 to 4 with wraparound and shows one of four textures.
 * Through GameManager.adj_Steering it recomputes turnSense on scene start and on each click, then
 * saves the level under "opt_sensitivity".
 */
using System;
using UnityEngine;

[Serializable]
public	class opt_sensitivity : UnityEngine.MonoBehaviour
{
	public	UnityEngine.Texture2D item1;

	public	UnityEngine.Texture2D item2;

	public	UnityEngine.Texture2D item3;

	public	UnityEngine.Texture2D item4;

	public	UnityEngine.GUITexture item_gui;

	public void Start()
	{
		int choice = GameManager.opt_sensitivity;
		if (choice == 1)
			item_gui.texture = item1;
		else if (choice == 2)
			item_gui.texture = item2;
		else if (choice == 3)
			item_gui.texture = item3;
		else if (choice == 4)
			item_gui.texture = item4;
		// Needs a GameManager to have run Awake first, because it calls through the static
		// instance. It keeps turnSense matched to the loaded level.
		GameManager.instance.adj_Steering();
	}
	
	public void OnMouseUp()
	{
		if (this.guiTexture.name == "car_left")
			GameManager.opt_sensitivity -= 1;
		if (this.guiTexture.name == "car_right")
			GameManager.opt_sensitivity += 1;
		// Wraps both ways. For example, 1 moved left becomes 0 and then 4, which adj_Steering maps
		// to turnSense 6.
		if (GameManager.opt_sensitivity < 1)
			GameManager.opt_sensitivity = 4;
		if (GameManager.opt_sensitivity > 4)
			GameManager.opt_sensitivity = 1;
		
		int choice = GameManager.opt_sensitivity;
		if (choice == 1)
			item_gui.texture = item1;
		else if (choice == 2)
			item_gui.texture = item2;
		else if (choice == 3)
			item_gui.texture = item3;
		else if (choice == 4)
			item_gui.texture = item4;
		// Applied before saving, so steering changes at once.
		GameManager.instance.adj_Steering();
		
		PlayerPrefs.SetInt("opt_sensitivity", GameManager.opt_sensitivity);
	}
}
