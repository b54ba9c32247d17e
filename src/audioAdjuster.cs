/*
 * A component with no behavior; its Main body is empty.
 */
using UnityEngine;

[System.Serializable()]
public class audioAdjuster : MonoBehaviour {
	public void Main () {
	}
}
