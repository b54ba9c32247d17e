/*
 * Counts how long the car is airborne or stuck and resets it once stuckTimeLimit passes. A reset
 * moves the car to startPosition, or lifts it 3 units and sets it upright, and clears its
 * velocities. Main fills wheels and must run before Update.
 */
using UnityEngine;

[System.Serializable()]
public class RestartWhenStuck : MonoBehaviour {
	public float stuckTimeLimit = 6.0f;
	public Transform startPosition;
	private float stuckTime = 0;
	private Component[] wheels;
	public void Update () {
		// A single frame that is grounded and not stuck sets the timer back to zero.
		if (((!IsAnyWheelGrounded()) || (IsCarStuck()))) {
			stuckTime += Time.deltaTime;
			if ((stuckTime > stuckTimeLimit)) {
				ResetCar();
				// Clears the timer after a reset so the next reset needs another full limit.
				stuckTime = 0.0f;
			}
		}
		else {
			stuckTime = 0.0f;
		}
	}

	/// <summary>
	/// Stuck means the average absolute wheel rpm is over 10 while body speed is under 0.1
	/// (sqrMagnitude below 0.01): the wheels spin but the car does not move.
	/// </summary>
	public bool IsCarStuck () {
		float rpmSum = 0.0f;
		foreach (Component obj in wheels) rpmSum += Mathf.Abs(((WheelCollider)obj).rpm);
		// With no wheels, 0/0 gives NaN, the comparison fails, and the car is not reported stuck.
		rpmSum /= wheels.Length;
		bool result = (rpmSum > 10);
		if ((rpmSum > 10)) {
			result = (rigidbody.velocity.sqrMagnitude < 0.01f);
		}
		return result;
	}

	public bool IsAnyWheelGrounded () {
		foreach (Component obj in wheels) if (((WheelCollider)obj).isGrounded) return  true ;
		return  false ;
	}

	public void ResetCar () {
		if (startPosition) {
			transform.position = startPosition.position;
			transform.rotation = startPosition.rotation;
		}
		else {
			transform.position = (transform.position + new Vector3(0, 3, 0));
			transform.rotation = Quaternion.identity;
		}
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

	public void Main () {
		wheels = GetComponentsInChildren(typeof(WheelCollider));
	}
}
