/*
 * Cycles the environment choice from 1 to 7 with left and right GUI buttons. It shows the matching
 * pair of preview and background textures, tells every active car object to swap, and stores the
 * choice. Start shows the pair for the current GameManager.env_choice. OnMouseUp changes the
 * shared value, wraps it around, and redraws.
 */
using System;
using UnityEngine;

[Serializable]
public	class change_env : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// env1 to env7 pair with back1 to back7 by index. Index n is shown for env_choice n.
	/// </summary>
	public	UnityEngine.Texture2D env1;
	
	public	UnityEngine.Texture2D env2;
	
	public	UnityEngine.Texture2D env3;
	
	public	UnityEngine.Texture2D env4;
	
	public	UnityEngine.Texture2D env5;
	
	public	UnityEngine.Texture2D env6;
	
	public	UnityEngine.Texture2D env7;
	
	public	UnityEngine.GUITexture env_gui;
	
	public	UnityEngine.Texture2D back1;
	
	public	UnityEngine.Texture2D back2;
	
	public	UnityEngine.Texture2D back3;
	
	public	UnityEngine.Texture2D back4;
	
	public	UnityEngine.Texture2D back5;
	
	public	UnityEngine.Texture2D back6;
	
	public	UnityEngine.Texture2D back7;
	
	public	UnityEngine.GUITexture back_gui;
	
	/// <summary>
	/// The five car objects. Only the active ones are told to swap when the environment changes.
	/// </summary>
	public	UnityEngine.GameObject carGO1;
	
	public	UnityEngine.GameObject carGO2;
	
	public	UnityEngine.GameObject carGO3;
	
	public	UnityEngine.GameObject carGO4;
	
	public	UnityEngine.GameObject carGO5;
	
	public void Start()
	{
		// An env_choice outside 1 to 7 leaves both GUI textures as they were in the scene.
		int choice = GameManager.env_choice;
		if (choice == 1)
		{
			env_gui.texture = env1;
			back_gui.texture = back1;
		}
		else if (choice == 2)
		{
			env_gui.texture = env2;
			back_gui.texture = back2;
		}
		else if (choice == 3)
		{
			env_gui.texture = env3;
			back_gui.texture = back3;
		}
		else if (choice == 4)
		{
			env_gui.texture = env4;
			back_gui.texture = back4;
		}
		else if (choice == 5)
		{
			env_gui.texture = env5;
			back_gui.texture = back5;
		}
		else if (choice == 6)
		{
			env_gui.texture = env6;
			back_gui.texture = back6;
		}
		else if (choice == 7)
		{
			env_gui.texture = env7;
			back_gui.texture = back7;
		}
	}
	
	public void OnMouseUp()
	{
		// The clicked GUITexture's object name picks the direction. Any other name only redraws
		// and saves the current choice.
		if (this.guiTexture.name == "env_left")
			GameManager.env_choice -= 1;
		if (this.guiTexture.name == "env_right")
			GameManager.env_choice += 1;
		// Wraps both ways: 1 moved left becomes 0 and then 7, and 7 moved right becomes 8 and then
		// 1. This keeps the value inside the 1 to 7 range of the texture chain.
		if (GameManager.env_choice < 1)
			GameManager.env_choice = 7;
		if (GameManager.env_choice > 7)
			GameManager.env_choice = 1;
		
		int choice = GameManager.env_choice;
		if (choice == 1)
		{
			env_gui.texture = env1;
			back_gui.texture = back1;
		}
		else if (choice == 2)
		{
			env_gui.texture = env2;
			back_gui.texture = back2;
		}
		else if (choice == 3)
		{
			env_gui.texture = env3;
			back_gui.texture = back3;
		}
		else if (choice == 4)
		{
			env_gui.texture = env4;
			back_gui.texture = back4;
		}
		else if (choice == 5)
		{
			env_gui.texture = env5;
			back_gui.texture = back5;
		}
		else if (choice == 6)
		{
			env_gui.texture = env6;
			back_gui.texture = back6;
		}
		else if (choice == 7)
		{
			env_gui.texture = env7;
			back_gui.texture = back7;
		}
		
		// BroadcastMessage calls swap on the car object and all its children. The active check
		// skips hidden cars.
		if (carGO1.active)
			carGO1.BroadcastMessage("swap");
		if (carGO2.active)
			carGO2.BroadcastMessage("swap");
		if (carGO3.active)
			carGO3.BroadcastMessage("swap");
		if (carGO4.active)
			carGO4.BroadcastMessage("swap");
		if (carGO5.active)
			carGO5.BroadcastMessage("swap");
		
		// Saved under "env_choice". GameManager.Awake does not read this key and resets env_choice
		// to 1 on launch.
		PlayerPrefs.SetInt("env_choice", GameManager.env_choice);
	}
}
