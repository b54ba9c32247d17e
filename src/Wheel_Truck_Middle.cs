/*
 * Each physics step copies wheel_to_match's local position and world rotation onto its own Graphic
 * child, offset 0.05 along local z. Main finds Graphic and must run before FixedUpdate.
 */
using UnityEngine;

[System.Serializable()]
public class Wheel_Truck_Middle : MonoBehaviour {
	private Transform graphic;
	public Transform wheel_to_match;
		public void FixedUpdate () {
	graphic.localPosition = wheel_to_match.transform.localPosition;
	Vector3 graphicPosition = graphic.localPosition;
	graphicPosition.z = wheel_to_match.transform.localPosition.z + 0.05f;
	graphic.localPosition = graphicPosition;
	graphic.transform.rotation = wheel_to_match.transform.rotation;
	}
	public void Main () {
		graphic = transform.FindChild("Graphic");
	}
}
