/*
 * Requests the latest version string when the object starts and shows a download prompt only if
 * the reply differs from GameManager.version and is not "N/A".
 */
using UnityEngine;
using System.Collections;

public partial class LoadWebsiteLogin
{
	public IEnumerator Start()
	{
		WWW newversion = new WWW("http://updates.example/checkversion.asp?game=2");
		yield return newversion;
		// A failed request clears the text instead of showing the prompt.
		if (newversion.error != null)
		{
			guiText.text = "";
		}
		else if (newversion.data.ToString() == GameManager.version.ToString() || newversion.data.ToString() == "N/A")
		{
			guiText.text = "";
		}
		else
			guiText.text = "New version available - Click here to download";
	}
}
