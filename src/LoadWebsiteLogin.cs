/*
 * Opens the website's login page in the browser when this is clicked.
 */
using UnityEngine;

[System.Serializable]
public partial class LoadWebsiteLogin : MonoBehaviour
{
	public void OnMouseDown()
	{
		Application.OpenURL("http://games.example/login.aspx");
	}
}
