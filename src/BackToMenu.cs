/*
 * Loads the title scene when the mouse is released over this object.
 */
using UnityEngine;

[System.Serializable]
public class BackToMenu : MonoBehaviour
{
	public BackToMenu() {}
	
	public virtual void OnMouseUp ()
	{
		Application.LoadLevel("_Title");
	}
}
