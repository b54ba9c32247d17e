using UnityEngine;

[System.Serializable()]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
	public static Transform target;
	
	// The distance in the x-z plane to the target
	public float distance = 3.5f;
	// the height we want the camera to be above the target
	public float height = 1.4f;
	
	public float heightDamping = 6.0f;
	public float rotationDamping = 6.0f;
	public float turnFromInput = 25.0f;
	public float targetHeight = 0.0f;
	private RaycastHit hit;
	public void LateUpdate () {
		if (!target) return;
		// A teleport snaps the camera 3.5 back on z and 1.4 up from the target, then clears both
		// flags so the snap runs once.
		if ((GameManager.teleporting && GameManager.teleportingCam)) {
			transform.position = target.position;
			Vector3 teleportPosition = transform.position;
			teleportPosition.z -= 3.5f;
			transform.position = teleportPosition;
			teleportPosition = transform.position;
			teleportPosition.y += 1.4f;
			transform.position = teleportPosition;
			GameManager.teleporting = false;
			GameManager.teleportingCam = false;
		}
		// When the camera collider touched something, the camera jumps back behind the car.
		if (GameManager.colliding) {
			transform.position = target.position - new Vector3(0, 0, 3.5f) + new Vector3(0, 1.4f, 0);
			GameManager.colliding = false;
		}
		if (Physics.Linecast (transform.position, target.position, out hit)) {
			// If anything named with "evel" blocks the view, the camera collider becomes a trigger
			// and passes through. Otherwise it turns solid again.
			if (hit.transform.name.IndexOf("evel") > -1) {
				collider.isTrigger = true;
			}
			else if (collider.isTrigger){
				collider.isTrigger = false;
			}
		}
			if (distance != 3.5f)
				distance = Mathf.Lerp (distance, 3.5f, Time.deltaTime*3);
			if (height != 1.4f)
				height = Mathf.Lerp (height, 1.4f, Time.deltaTime*3);

	    float wantedRotationAngle;
	    float wantedHeight;
	
	    float currentRotationAngle;
	    float currentHeight;
	
	    Vector3 dir = target.rigidbody.velocity;	
	    // A car standing still (under 0.1 units per second) is followed by its facing.
	    if (dir.sqrMagnitude < 0.01f) dir = target.forward;
	    wantedRotationAngle = Quaternion.LookRotation(dir).eulerAngles.y;
	    // Steering input swings the wanted heading by up to turnFromInput degrees.
	    wantedRotationAngle += Input.GetAxisRaw("Horizontal") * turnFromInput;
	    wantedHeight = target.position.y + height;
	    currentRotationAngle = transform.eulerAngles.y;
	    currentHeight = transform.position.y;
	
	    // Damp the rotation around the y-axis
	    currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
	    // camPAN is added after damping, so panning shifts the view by up to 15 degrees at once.
	    currentRotationAngle += Input.GetAxisRaw("camPAN") * 15;
	    // Damp the height
	    currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	
	    // Convert the angle into a rotation
	    Quaternion currentRotation = Quaternion.EulerAngles (0, currentRotationAngle * Mathf.Deg2Rad, 0);
	    
	    // Set the position of the camera on the x-z plane to:
	    // distance meters behind the target
	    Vector3 wantedPosition = target.position;
	    // lookAt keeps the target position from before targetHeight is added.
	    Vector3 lookAt = wantedPosition;
	    wantedPosition.y += targetHeight;
	    wantedPosition -= currentRotation * Vector3.forward * distance;
	    		// Position eases toward the point behind the target. Its height is then
	    		// overwritten by the separately damped value.
	    		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * 6);
	    // Set the height of the camera
	    Vector3 cameraPosition = transform.position;
	    cameraPosition.y = currentHeight;
	    transform.position = cameraPosition;
	    // Always look at the target
	    transform.LookAt (lookAt);
	}

	public void Main () {
	}
}
