/*
 * Opens the game website's main page in the browser when this is clicked.
 */
using UnityEngine;

[System.Serializable]
public class LoadWebsite : MonoBehaviour
{
	public void OnMouseDown()
	{
		Application.OpenURL("http://games.example/");
	}
}
