/*
 * Keeps one static field name, shared by all callers, that says which text box gets keyboard
 * input.
 */
using System;
using UnityEngine;

[Serializable]
public class Typing : MonoBehaviour {
	
	public static string whichField= "";
	
	
	public static void GotTypingFocus(object which)
	{
		whichField = (string)which;
	}
	public static bool CanIType(object me)
	{
		// When me is a string, object.Equals compares text, so any string with the same characters
		// matches.
		if (object.Equals(me, whichField))
		{
			return true;
		}
		
		else
			
			return false;
	}
	public static void ClearTypingFocus()
	{
		whichField = null;
	}
	public void Main()
	{
		
	}
}
