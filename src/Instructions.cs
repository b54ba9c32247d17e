/*
 * Loads the _Instructions scene when the mouse is released over this object.
 */
using UnityEngine;

[System.Serializable]
public class Instructions : MonoBehaviour
{
	public void OnMouseUp()
	{
		Application.LoadLevel("_Instructions");
	}
}
