/*
 * Lifts a platform that sits at or near ground level by 27 units. It then lowers the platform
 * every frame without end. Main starts that coroutine by name and waits on it, so Main never
 * completes.
 */
using System;
using UnityEngine;

[Serializable]
public	class Platform_04 : UnityEngine.MonoBehaviour
{
	private	float smoothTime = 0.01f;
	
	public System.Collections.IEnumerator move_platform()
	{
		// A platform at y 0 jumps to y 27. One already higher, such as y 5, is not moved.
		if (transform.position.y < 0.01f)
		{
			Vector3 vec = transform.position;
			vec.y = vec.y + 27;
			transform.position = vec;
		}
		while (true)
		{
			Vector3 position = transform.position;
			// Falls at 0.01 units per second, so the 27-unit lift would take about 2700 seconds to
			// undo. No lower limit stops the fall.
			position.y -= smoothTime * Time.deltaTime;
			transform.position = position;
			yield return null;
		}
	}
	
	public System.Collections.IEnumerator Main()
	{
		yield return StartCoroutine("move_platform");
	}
}
