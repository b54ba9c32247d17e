/*
 * Dims the light's gray color from lightfade toward black by one unit per second, clamped to 0–2.
 */
using UnityEngine;

[System.Serializable()]
public class LightFade : MonoBehaviour {
	public float lightfade = 2.0f;
	public void Update () {
		light.color = new Color (lightfade, lightfade, lightfade, 1);
		lightfade -= Time.deltaTime;
		lightfade = Mathf.Clamp(lightfade, 0, 2);
	}

	public void Main () {
	}
}
