using UnityEngine;

/*
Car's wheel, as WheelTrike is CarTrike's: it finds the ground by a ray, pushes the car's rigidbody
at its contact point (suspension, forward and sideways friction) and feeds the car's motor.
*/
[System.Serializable()]
public class Wheel : MonoBehaviour {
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
	public Car car;
	public bool driven = false;
	public float speed = 0;
	public bool brake = false;
	public bool skidbrake = false;
	private float wheelCircumference = 0;
	private float usedSideFriction = 0;
	private float usedForwardFriction = 0;
	private float sideSlip = 0;
	private float forwardSlip = 0;
	private RaycastHit hit;
	private Rigidbody parent;
	private Transform graphic;
	public static bool wheeloff = false;
	
	public void Update () {
		Vector3 direction = transform.TransformDirection(Vector3.down);
		if (Physics.Raycast(transform.position, direction, out hit, suspensionRange + wheelRadius) && hit.collider.transform.root != transform.root) {
			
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
			
			Vector3 suspensionAcceleration = -direction * hitFraction * suspensionForce;
			Vector3 localVelocityXZ = transform.InverseTransformDirection(pointVelocity);
			localVelocityXZ.z = localVelocityXZ.x = 0;
			Vector3 suspensionDampering = transform.TransformDirection(localVelocityXZ) * -suspensionDamp;
			/*--- end Suspension --------*/
			
			
			/*--- Forward Forces --------*/
			float wheelSpeed = transform.InverseTransformDirection(pointVelocity).z - speed;
			float targetFriction = Mathf.Lerp(forwardFriction, forwardSlipFriction, forwardSlip * forwardSlip);
			targetFriction = Mathf.Lerp(targetFriction, targetFriction * hitFraction * 1, compressionFrictionFactor);
			
			if(frictionSmoothing > 0)
				usedForwardFriction = Mathf.Lerp(usedForwardFriction, targetFriction, Time.fixedDeltaTime / frictionSmoothing);
			else
				usedForwardFriction = targetFriction;
			
			Vector3 forwardAcceleration = transform.TransformDirection(new Vector3(0, 0, wheelSpeed * -1)) * usedForwardFriction;
			
			forwardSlip = Mathf.Lerp(forwardAcceleration.magnitude / forwardSlipForce, wheelSpeed / forwardSlipVelocity, forwardStiffnessFactor);
			/*--- end Forward --------*/
			
			
			/*--- Sideways Forces --------*/
			float rightWheelSpeed = transform.InverseTransformDirection(pointVelocity).x;
			float targetSideFriction = Mathf.Lerp(sidewaysFriction, sidewaysSlipFriction, sideSlip * sideSlip);
			targetSideFriction = Mathf.Lerp(targetSideFriction, targetSideFriction * hitFraction * 1, compressionFrictionFactor);
			
			if(frictionSmoothing > 0)
				usedSideFriction = Mathf.Lerp(usedSideFriction, targetSideFriction, Time.fixedDeltaTime / frictionSmoothing);
			else
				usedSideFriction = targetSideFriction;
			
			Vector3 rightAcceleration = transform.TransformDirection(new Vector3(rightWheelSpeed * -1, 0, 0)) * usedSideFriction;
			
			sideSlip = Mathf.Lerp(rightAcceleration.magnitude / sidewaysSlipForce, rightWheelSpeed / sidewaysSlipVelocity, sidewaysStiffnessFactor);
			
			localVelocityXZ = transform.InverseTransformDirection(pointVelocity);
			localVelocityXZ.z = localVelocityXZ.y = 0;
			Vector3 rightLocalVelocityDampering = transform.TransformDirection(localVelocityXZ) * -sidewaysDamp;
			/*--- end Sideways --------*/
			
			
			parent.AddForceAtPosition(suspensionAcceleration + suspensionDampering + (forwardAcceleration * GameManager.nitro) + rightAcceleration + rightLocalVelocityDampering, hit.point);
			
				if(driven){
					float userAcceleration = wheelSpeed * usedForwardFriction * Time.fixedDeltaTime;
					
					car.AddForceOnMotor(userAcceleration);
				}else{
					speed += wheelSpeed;
				}
				
				graphic.position = transform.position + direction * (hit.distance - wheelRadius);
		} else {
			graphic.position = transform.position + direction * (suspensionRange);
					wheeloff = true;
		}

		graphic.transform.Rotate(360 * (speed / wheelCircumference) * Time.fixedDeltaTime, 0, 0);	
	}
	
	public void Main () {
		parent = transform.root.rigidbody;
		graphic = transform.FindChild("Graphic");
		wheelCircumference = wheelRadius * Mathf.PI * 2;
	}
}
