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
	
	/// <summary>
	/// While this box has the typing focus, typed characters go into message and backspace takes
	/// one off; the box's GUIText shows it.
	/// </summary>
	public void Update()
	{
		if (Typing.CanIType(who))
		{
			foreach (char c in Input.inputString)
			{
				if (c == '\b')
				{
					if (message.Length > 0)
						message = message.Substring(0, message.Length - 1);
				}
				else
					message += c;
			}
			this.guiText.text = message;
		}
	}
	
	public void Main()
	{
		
	}
}
