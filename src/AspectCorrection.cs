using System;
using UnityEngine;

[Serializable]
public class AspectCorrection : MonoBehaviour
{
	public void Awake() 
	{
		RefreshAspect();
	}
	
	
	public void RefreshAspect() 
	{
		//scale object in the x axis only and preserve its original aspect to avoid distortion
		Texture texture = ((GUITexture)guiElement).texture;
		// Keeps the texture's width to height ratio on screen, e.g. y scale 0.5, aspect 16/9,
		// 256x128 texture gives x of 0.5625.
		var res = transform.localScale.y * (1 / Camera.main.aspect) * texture.width / texture.height;
		Vector3 scale = transform.localScale;
		scale.x = res;
		transform.localScale = scale;
		transform.position = transform.localPosition;
		
	}
	
	public void Main()
	{
		
	}
}
