/*
 * A raycast wheel. Each physics step it casts a ray down. On a hit outside its own object tree it
 * builds spring, damping, forward and sideways friction forces and applies them to the root
 * rigidbody at the contact point. Driven wheels send the forward mismatch to the car's motor, and
 * others take on the contact speed. The Graphic child is placed and spun to match, and Main must
 * set parent, graphic and circumference first.
 */
using UnityEngine;

/*
This class is a piece of the car controller. It controls one wheel. The most important function is 
visualization and force transfer between one wheel and the parent rigidbody.
*/
[System.Serializable()]
public class WheelTrike : MonoBehaviour {
	public float mass = 1;
	public float wheelRadius = 0;
	public float suspensionRange = 0;
	public float suspensionForce = 0;
	public float suspensionDamp = 0;
	public float compressionFrictionFactor = 0;
	public float sidewaysFriction = 0;
	public float sidewaysDamp = 0;
	public float sidewaysSlipVelocity = 0;
	public float sidewaysSlipForce = 0;
	public float sidewaysSlipFriction = 0;
	public float sidewaysStiffnessFactor = 0;
	public float forwardFriction = 0;
	public float forwardSlipVelocity = 0;
	public float forwardSlipForce = 0;
	public float forwardSlipFriction = 0;
	public float forwardStiffnessFactor = 0;
	public float frictionSmoothing = 1;
	public CarTrike car;
	public bool driven = false;
	public float speed = 0;
	public bool brake = false;
	public bool skidbrake = false;
	/// <summary>
	/// Set once in Main from wheelRadius; it turns speed into spin per step.
	/// </summary>
	private float wheelCircumference = 0;
	/// <summary>
	/// The smoothed friction and slip values carry over between steps, so each step builds on the
	/// last.
	/// </summary>
	private float usedSideFriction = 0;
	private float usedForwardFriction = 0;
	private float sideSlip = 0;
	private float forwardSlip = 0;
	private RaycastHit hit;
	private Rigidbody parent;
	private Transform graphic;
	/// <summary>
	/// Static and shared by every WheelTrike, so it holds the result of whichever wheel ran last.
	/// </summary>
	public static bool wheeloff = false;
	
	public void FixedUpdate () {
		Vector3 direction = transform.TransformDirection(Vector3.down);
		// The ray reaches suspensionRange + wheelRadius. The root check skips hits on the wheel's
		// own vehicle.
		if (Physics.Raycast(transform.position, direction, out hit, suspensionRange + wheelRadius) && hit.collider.transform.root != transform.root) {
			
			// Landing on an object whose name contains "Level" clears the jumping, resetting and
			// mirroring flags.
			if (hit.transform.name.IndexOf("Level") > -1 && GameManager.jumping) {
				GameManager.jumping = false;
			}
			
			if (hit.transform.name.IndexOf("Level") > -1 && GameManager.resetting) {
				GameManager.resetting = false;
			}
			
			if (hit.transform.name.IndexOf("Level") > -1 && GameManager.mirroring) {
				GameManager.mirroring = false;
			}
			
			Vector3 pointVelocity = parent.GetPointVelocity(hit.point);
			wheeloff = false;
			/*--- Suspension --------*/
			float hitFraction = 1 - hit.distance / (suspensionRange + wheelRadius);
			
			// hitFraction is 1 at zero distance and 0 at full reach. With range 0.3, radius 0.2
			// and a hit at 0.25 it is 0.5, so the spring pushes opposite the ray at half
			// suspensionForce.
			Vector3 suspensionAcceleration = -direction * hitFraction * suspensionForce;
			Vector3 localVelocity = transform.InverseTransformDirection(pointVelocity);
			// Only local y velocity is kept, so this damping resists suspension travel alone.
			localVelocity.z = localVelocity.x = 0;
			Vector3 suspensionDampering = transform.TransformDirection(localVelocity) * -suspensionDamp;
			/*--- end Suspension --------*/
			
			
			/*--- Forward Forces --------*/
			float wheelSpeed = transform.InverseTransformDirection(pointVelocity).z - speed;
			// Moves from forwardFriction to forwardSlipFriction as slip² goes from 0 to 1. Lerp
			// clamps t, so slip above 1 gives full slip friction.
			float targetFriction = Mathf.Lerp(forwardFriction, forwardSlipFriction, forwardSlip * forwardSlip);
			// compressionFrictionFactor blends in scaling by hitFraction. At 1, a wheel at half
			// compression gets half the friction.
			targetFriction = Mathf.Lerp(targetFriction, targetFriction * hitFraction, compressionFrictionFactor);
			
			// Moves a fraction fixedDeltaTime/frictionSmoothing each step, e.g. 0.02/1 = 2%. At
			// zero or below, the target is taken at once with no division.
			if(frictionSmoothing > 0)
				usedForwardFriction = Mathf.Lerp(usedForwardFriction, targetFriction, Time.fixedDeltaTime / frictionSmoothing);
			else
				usedForwardFriction = targetFriction;
			
			// Pushes against the gap between the contact point's forward velocity and the wheel's
			// own speed.
			Vector3 forwardAcceleration = transform.TransformDirection(new Vector3(0, 0, wheelSpeed * -1)) * usedForwardFriction;
			
			// Slip for the next step blends a force ratio and a velocity ratio by
			// forwardStiffnessFactor. forwardSlipForce and forwardSlipVelocity must be nonzero.
			forwardSlip = Mathf.Lerp(forwardAcceleration.magnitude / forwardSlipForce, wheelSpeed / forwardSlipVelocity, forwardStiffnessFactor);
			/*--- end Forward --------*/
			
			
			/*--- Sideways Forces --------*/
			float rightWheelSpeed = transform.InverseTransformDirection(pointVelocity).x;
			// Works like the forward friction but uses sideSlip and the sideways settings.
			float targetSideFriction = Mathf.Lerp(sidewaysFriction, sidewaysSlipFriction, sideSlip * sideSlip);
			targetSideFriction = Mathf.Lerp(targetSideFriction, targetSideFriction * hitFraction, compressionFrictionFactor);
			
			if(frictionSmoothing > 0)
				usedSideFriction = Mathf.Lerp(usedSideFriction, targetSideFriction, Time.fixedDeltaTime / frictionSmoothing);
			else
				usedSideFriction = targetSideFriction;
			
			// Pushes against the contact point's sideways velocity.
			Vector3 rightAcceleration = transform.TransformDirection(new Vector3(rightWheelSpeed * -1, 0, 0)) * usedSideFriction;
			
			sideSlip = Mathf.Lerp(rightAcceleration.magnitude / sidewaysSlipForce, rightWheelSpeed / sidewaysSlipVelocity, sidewaysStiffnessFactor);
			
			// Keeps only local x velocity for extra sideways damping.
			localVelocity = transform.InverseTransformDirection(pointVelocity);
			localVelocity.z = localVelocity.y = 0;
			// All five terms are summed and applied at the hit point; only the forward term is
			// scaled by GameManager.nitro.
			Vector3 rightLocalVelocityDampering = transform.TransformDirection(localVelocity) * -sidewaysDamp;
			/*--- end Sideways --------*/
			
			
			parent.AddForceAtPosition(suspensionAcceleration + suspensionDampering + (forwardAcceleration * GameManager.nitro) + rightAcceleration + rightLocalVelocityDampering, hit.point);
			
				if(driven){
					// The friction-weighted speed gap times fixedDeltaTime goes to the car's
					// motor.
					float userAcceleration = wheelSpeed * usedForwardFriction * Time.fixedDeltaTime;
					
					AddForceOnMotor(userAcceleration);
				}else{
					// speed + (v − speed) = v: an undriven wheel takes on the contact's forward
					// speed, e.g. speed 2 and v 5 give 5.
					speed += wheelSpeed;
				}
				
				// Sets the graphic one wheelRadius short of the hit point along the ray.
				graphic.position = transform.position + direction * (hit.distance - wheelRadius);
		} else {
			// With no hit, the graphic hangs at full suspension range and wheeloff is set.
			graphic.position = transform.position + direction * (suspensionRange);
					wheeloff = true;
		}

		// Degrees per step are 360 × revolutions per second × dt. Speed 6.28 with radius 1 gives
		// 7.2° per 0.02 s step. speed is unchanged here while airborne.
		graphic.transform.Rotate(360 * (speed / wheelCircumference) * Time.fixedDeltaTime, 0, 0);	
	}
	
	/// <summary>
	/// Hands the push on to the vehicle's motor.
	/// </summary>
	public virtual void AddForceOnMotor (float force) {
		// Being virtual, a subclass can send the force somewhere else.
		car.AddForceOnMotor(force);
	}
	
	public void Main () {
		// The rigidbody is taken from the root, so forces move the whole vehicle.
		// wheelCircumference is fixed here, so later wheelRadius changes do not affect the spin.
		parent = transform.root.rigidbody;
		graphic = transform.FindChild("Graphic");
		wheelCircumference = wheelRadius * Mathf.PI * 2;
	}
}
