using System;
using UnityEngine;

[Serializable]
public class SetFocusAndType : MonoBehaviour 
{
	private bool startTyping = false;
	public string who = "";
	public string message = "";
	public Transform textbox_mine = null;
	public Transform textbox_other = null;
	
	public Texture2D text_box_on = null;
	public Texture2D text_box_off = null;
	
	/// <summary>
	/// Gives this box the shared typing focus, clears its placeholder prompt and swaps both boxes'
	/// textures so only this one looks active.
	/// </summary>
	public void OnMouseDown()
	{
		Typing.GotTypingFocus(who);
		if(this.guiText.text.IndexOf("Click here to enter ") > -1)
		{
			this.guiText.text = "";
		}
		textbox_mine.guiTexture.texture = text_box_on;
		textbox_other.guiTexture.texture = text_box_off;
	}
	
	public void Main()
	{
		
	}
}
