using UnityEngine;

/// <summary>
///  If CamCollider touches anything, then the car's camera
///  jumps back behind the car to prevent collision.
/// </summary>
[System.Serializable]
public class CamCollider : MonoBehaviour
{
	public CamCollider() {}
	
	/// <summary>
	/// Only raises the shared flag; nothing here clears it.
	/// </summary>
	public virtual void OnCollisionEnter (Collision collision)
	{
		GameManager.colliding = true;
	}
}
