/*
 * Shows one of five car models and a matching preview texture for GameManager.car_choice. Start
 * applies the current choice; clicking the left or right arrow steps it with wrap-around, shows
 * the new car, sends it the swap message and saves the choice to PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class change_car : MonoBehaviour
{
	public Texture2D car1;
	public Texture2D car2;
	public Texture2D car3;
	public Texture2D car4;
	public Texture2D car5;
	public GameObject carGO1;
	public GameObject carGO2;
	public GameObject carGO3;
	public GameObject carGO4;
	public GameObject carGO5;
	public GUITexture car_gui;

	public void Start()
	{
		carGO1.SetActiveRecursively(false);
		carGO2.SetActiveRecursively(false);
		carGO3.SetActiveRecursively(false);
		carGO4.SetActiveRecursively(false);
		carGO5.SetActiveRecursively(false);
		// A choice outside 1 to 5 leaves every car hidden and the texture unchanged.
		switch (GameManager.car_choice)
		{
			case 1: car_gui.texture = car1; carGO1.SetActiveRecursively(true);
			break;
			case 2: car_gui.texture = car2; carGO2.SetActiveRecursively(true);
			break;
			case 3: car_gui.texture = car3; carGO3.SetActiveRecursively(true);
			break;
			case 4: car_gui.texture = car4; carGO4.SetActiveRecursively(true);
			break;
			case 5: car_gui.texture = car5; carGO5.SetActiveRecursively(true);
			break;
		}
	}

	public void OnMouseUp()
	{
		// Any other object name changes nothing, but the car is still redisplayed and saved.
		if (this.guiTexture.name == "car_left")
		{
			GameManager.car_choice = (GameManager.car_choice-1);
		}

		if (this.guiTexture.name == "car_right")
		{
			GameManager.car_choice = (GameManager.car_choice+1);
		}

		// Wraps both ways: right from 5 gives 6, which becomes 1; left from 1 gives 0, which
		// becomes 5.
		if (GameManager.car_choice < 1)
		{
			GameManager.car_choice = 5;
		}

		if (GameManager.car_choice > 5)
		{
			GameManager.car_choice = 1;
		}

		//hide all cars
		carGO1.SetActiveRecursively(false);
		carGO2.SetActiveRecursively(false);
		carGO3.SetActiveRecursively(false);
		carGO4.SetActiveRecursively(false);
		carGO5.SetActiveRecursively(false);
		// Unlike Start, the shown car also receives the swap message.
		switch (GameManager.car_choice)
		{
			case 1: car_gui.texture = car1; carGO1.SetActiveRecursively(true); carGO1.BroadcastMessage("swap");
			break;
			case 2: car_gui.texture = car2; carGO2.SetActiveRecursively(true); carGO2.BroadcastMessage("swap");
			break;
			case 3: car_gui.texture = car3; carGO3.SetActiveRecursively(true); carGO3.BroadcastMessage("swap");
			break;
			case 4: car_gui.texture = car4; carGO4.SetActiveRecursively(true); carGO4.BroadcastMessage("swap");
			break;
			case 5: car_gui.texture = car5; carGO5.SetActiveRecursively(true); carGO5.BroadcastMessage("swap");
			break;
		}
		// Stores the choice under the key car_choice.
		PlayerPrefs.SetInt("car_choice", GameManager.car_choice);
	}
}
