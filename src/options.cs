/*
 * Clicking this object loads the "_Options" scene.
 */
using System;
using UnityEngine;

[Serializable]
public	class options : UnityEngine.MonoBehaviour
{
	public void OnMouseUp()
	{
		Application.LoadLevel("_Options");
	}
}
