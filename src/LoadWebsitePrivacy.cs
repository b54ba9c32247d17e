/*
 * Opens the website's privacy page in the browser when this is clicked.
 */
using UnityEngine;

[System.Serializable]
public class LoadWebsitePrivacy : MonoBehaviour
{
	public void OnMouseDown()
	{
		Application.OpenURL("http://games.example/privacy.aspx");
	}
}
