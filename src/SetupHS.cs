using UnityEngine;
using System;

[Serializable]
public class SetupHS : MonoBehaviour {
	
	public static object SetUpHS() 
	{
		object result = null;
		
		if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor) 
		{
			string output = HSQuery.shell("ifconfig", "en0 ether");
			string[] lines = output.Split('\n');
			int index = 99; //out of bounds for an array to muddle results if OS label not found
			for(int i=0;i<lines.Length;++i)
			{
				if (lines[i].IndexOf("ether") > -1)
				{
					index = i;
				}
			}
			// If no line contains "ether", index stays 99 and this throws unless the output has at
			// least 100 lines.
			string line = lines[index].Trim();
			string withoutColons = line.Replace(":","");
			// Drops "ether " once the colons are removed, e.g. "ether 00:11:22:33:44:55" becomes
			// "ether 001122334455", leaving "001122334455".
			result = withoutColons.Substring(6);
			
		}
		
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			//for windows it is necessary to save the fullscreen, height and width variables and reapply later because the ipconfig command can alter these
			bool fullscreen = Screen.fullScreen;
			int h = Screen.height;
			int w = Screen.width;
			string output = HSQuery.shell("ipconfig", "/all");
			string address = output.Replace(" ","");
			address = address.Replace("\t","");
			address = address.Replace(".","");
			int index = address.IndexOf("PhysicalAddress");
			// Skips "PhysicalAddress" plus one character, then takes 17 characters such as
			// "00-11-22-33-44-55", leaving 12 hex digits once dashes go. Without the label there
			// is no address.
			if (index > -1)
			{
				index = index + 16;
				address = address.Substring(index,17);
				address = address.Replace("-","");
			}
			else
			{
				address = null;
			}
			
			//last of all
			if (fullscreen)
			{
				Screen.SetResolution(w, h, true);
			}
			result = address;
		}
		
		// Null on any platform other than the OS X player, OS X editor and Windows player.
		return result;
	}
	
	public void Main()
	{
		
	}
}
