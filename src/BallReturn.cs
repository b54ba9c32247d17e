/*
 * Moves any object whose name contains "Pinball" to one fixed position when it enters this
 * trigger.
 */
using UnityEngine;

[System.Serializable]
public class BallReturn : MonoBehaviour
{
	public BallReturn() {}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if ( other.name.IndexOf("Pinball") > -1 ){
			other.transform.position = new Vector3(-26.3213f,-6.224166f,43.32477f);
		}
	}
}
