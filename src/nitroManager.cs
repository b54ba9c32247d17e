/*
 * Runs the nitro boost while GameManager.nitroEnabled is set. Holding the "nitro" button drains
 * nitroTime and raises the speed multiplier to 2.5. Letting go refills it. The reserve is drawn as
 * a frame of the bar texture.
 */
using System;
using UnityEngine;

[Serializable]
public	class nitroManager : UnityEngine.MonoBehaviour
{
	public void Start()
	{
		transform.guiTexture.enabled = false;
		// Nitro starts off in each scene, and the bar stays hidden until something enables it.
		GameManager.nitroEnabled = false;
	}
	
	public void Update()
	{
		if (GameManager.nitroEnabled)
		{
			if (!transform.guiTexture.enabled)
				transform.guiTexture.enabled = true;
			if (GameManager.nitroTime > 0.0f)
			{
				if (Input.GetButton("nitro"))
				{
					// Drains 20 per second. A full reserve of 50 lasts about 2.5 seconds of boost.
					GameManager.nitroTime -= Time.deltaTime * 20;
					GameManager.nitro = 2.5f;
				}
				else
				{
					if (GameManager.nitroTime < 50)
						GameManager.nitroTime += Time.deltaTime * 2;
					GameManager.nitro = 1;
				}
			}
			else
			{
				if (GameManager.nitroTime < 50)
					GameManager.nitroTime += Time.deltaTime;
				GameManager.nitro = 1;
			}
			// Truncates toward zero, so 37.8 shows frame 37. The texture's runtime type must
			// expose a writable int property named frame.
			int bar = (int)GameManager.nitroTime;
			Texture barTexture = transform.guiTexture.texture;
			barTexture.GetType().GetProperty("frame").SetValue(barTexture, bar, null);
		}
	}
}
