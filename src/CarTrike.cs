/*
 * Drives a three-wheeled vehicle from player input and physics, and feeds its stunts and pickups
 * into the shared GameManager scores. Main sets the center of mass and links the three WheelTrike
 * scripts that FixedUpdate later writes to, and Start hands the camera and mirror to gameTimer.
 * Each physics step, FixedUpdate handles reset, mirror, teleport, steering input, jump, audio,
 * exhaust, hang time and braking, but only once GameManager.can_start is set. It then always runs
 * the motor model and pushes motorSpeed into the wheels. Ground state combines the static
 * WheelTrike.wheeloff flag with col_onGround, which the collision callbacks keep, and trigger hits
 * award bonuses.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class CarTrike : MonoBehaviour
{
	///// Handling /////
	public bool frontWheelSteering = false;
	public bool rearWheelSteering = false;
	public bool frontWheelDrive = false;
	public bool rearWheelDrive = false;
	public float minSteeringAngle = 0;
	public float maxSteeringAngle = 0;
	public float highSpeed = 0;

	public float motorMass = 1f;
	public float motorDrag = 0;
	public float maxAcceleration = 0;
	public float maxMotorSpeed = 0;
	public float minTorque = 0;
	public float maxTorque = 0;

	public Vector3 centerOfMass;
	public float steeringInput = 0;
	public float motorInput = 0;
	public float motorTorque = 0;
	public float motorAccel = 0;

	public float motorSpeed = 0;
	public float steeringAngle = 0;

	///// Unsorted ///////////
	private bool canHT = true;
	private bool canHTI = true;
	private bool canHTA = true;
	private GameObject superspinout;
	private GameObject gameStatus;
	/// <summary>
	/// Seconds off the ground in the current flight, zeroed on every grounded step that reads
	/// input.
	/// </summary>
	private float flyTime = 0;
	private float flyTimeA = 0;
	private float flyTimeI = 0;
	private int z_ang = 0;
	private int y_ang = 0;
	private int x_ang = 0;

	private RaycastHit hit;
	/// <summary>
	/// Starts true, so the first grounded step plays the bump sound if sound effects are allowed.
	/// </summary>
	private bool offGround = true;
	/// <summary>
	/// True while collision contacts are reported, false after any contact ends.
	/// </summary>
	private bool col_onGround = true;

	/// <summary>
	/// Fixed-time stamps before which jump, reset and mirror stay locked; each action sets its own
	/// stamp one second ahead.
	/// </summary>
	private float nextJump = 0.0f;
	private float nextReset = 0.0f;
	private float nextMirror = 0.0f;

	/// <summary>
	/// Seconds of continuous fast spin, zeroed once angular speed is 4 or below.
	/// </summary>
	private float spinner = 0;
	/// <summary>
	/// Cleared when a super spin triggers and set again on any grounded step.
	/// </summary>
	private bool cansuperspin = false;

	public ParticleEmitter exhaust_l;
	public ParticleEmitter exhaust_r;
	public ParticleEmitter teleport_particle;
	public ParticleEmitter pink_particles;
	public ParticleEmitter green_particles;
	public ParticleEmitter yellow_particles;
	public ParticleEmitter blue_particles;
	public ParticleEmitter red_particles;
	public Transform audio_engine;
	public Transform audio_spinout;
	public Transform audio_hangtime;
	public Transform audio_brakes;
	public Transform bump;
	public AudioClip hangTime;
	public AudioClip hangTimeA;
	public AudioClip hangTimeI;
	public Camera camPOV;
	public Transform wheelFL;
	public Transform wheelFR;
	public Transform wheelM;
	public Transform audioBonus;
	private WheelTrike scriptWheelFL;
	private WheelTrike scriptWheelFR;
	private WheelTrike scriptWheelM;
	private gameTimer scriptGameStatus;

	public void Start()
	{
		// The superspinout object must exist in the scene, since Start and FixedUpdate use its
		// guiElement.
		superspinout = GameObject.Find ("superspinout");

		//pass camera to timer
		gameTimer.camPOV = camPOV;

		//toggle rear mirror
		GameObject mirror_rev = transform.FindChild("Mirror").gameObject;
		gameTimer.rev_mirror = mirror_rev;
		// Any nonzero option shows the rear mirror and its children; zero hides them.
		if (GameManager.opt_mirror != 0) //on
			mirror_rev.SetActiveRecursively(true);
		else mirror_rev.SetActiveRecursively(false);

		//disable superspin graphic
		camPOV.enabled = false;
		superspinout.guiElement.enabled = false;
	}

	/// <summary>
	/// Player controls need can_start, while the wheel steering visuals, motor model, ground check
	/// and spin scoring run on every unpaused step.
	/// </summary>
	public void FixedUpdate()
	{
		if (!GameManager.pausing)
		{
			//only execture if game has started
			if (GameManager.can_start)
			{
				//// Handbrake (reset) /////
				if (Input.GetButtonDown("reset") && GameManager.resetting==false && Input.GetButtonDown("reset"))
				{
					// Only grounded and past the cooldown: lifts the car 0.35 units and zeroes its
					// roll, keeping yaw and pitch.
					if (Time.fixedTime > nextReset && offGround == false)
					{
						transform.position = transform.position + new Vector3(0, 0.35f, 0);
						int z_rot = 0;
						Vector3 eulerAngles = transform.eulerAngles;
						eulerAngles.z = z_rot;
						transform.eulerAngles = eulerAngles;

						nextReset = (Time.fixedTime + 1f);

						// Blocks further resets while true; nothing in this file clears it.
						GameManager.resetting = true;
					}
				}

				//// Mirror (fake) /////
				if (Input.GetButtonDown("mirror") && GameManager.mirroring==false && GameManager.mirrorEnabled==true && Input.GetButtonDown("mirror"))
				{
					if (Time.fixedTime > nextMirror) {
						// Turns the car around by adding 180 degrees of yaw and zeroing pitch and
						// roll; unlike reset it also works in the air.
						transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y + 180f, 0);
						nextMirror = (Time.fixedTime + 1f);

						GameManager.mirroring = true;
					}
				}

				/////// Moves Player to Teleport (should be seperate, ha)
				if (GameManager.teleporting == false)
				{
					// Each press spends one teleport; the move happens in the branch below on
					// following steps.
					if (Input.GetButtonDown("teleport") && GameManager.teleports > 0 && GameManager.teleportEnabled == true)
					{
						GameManager.teleporting = true;
						GameManager.teleportingCam = false;
						GameManager.teleports = (GameManager.teleports-1);
					}
				}
				else {
					// Each level index has a fixed spawn point; an index outside 1 to 7 leaves the
					// position unchanged but still spawns particles. Levels 2 to 7 also turn the car
					// to the level's heading in degrees.
					switch (GameManager.env_choice)
					{
						case 1: transform.root.position = new Vector3(-22.75653f,33.09817f,20.30738f);
						break;
						case 2: transform.root.position = new Vector3(37.47677f,13.43068f,11.34951f); Vector3 angles2 = transform.root.eulerAngles; angles2.y = 261.0852f; transform.root.eulerAngles = angles2;
						break;
						case 3: transform.root.position = new Vector3(-0.9911242f,13.64527f,-28.97608f); Vector3 angles3 = transform.root.eulerAngles; angles3.y = 45.42066f; transform.root.eulerAngles = angles3;
						break;
						case 4: transform.root.position = new Vector3(7.778069f,8.30661f,32.73332f); Vector3 angles4 = transform.root.eulerAngles; angles4.y = 185.6572f; transform.root.eulerAngles = angles4;
						break;
						case 5: transform.root.position = new Vector3(-2.88f,61,-1.564f); Vector3 angles5 = transform.root.eulerAngles; angles5.y = 261.0852f; transform.root.eulerAngles = angles5;
						break;
						case 6: transform.root.position = new Vector3(-53.171f,96.474f,23.525f); Vector3 angles6 = transform.root.eulerAngles; angles6.y = 45.42066f; transform.root.eulerAngles = angles6;
						break;
						case 7: transform.root.position = new Vector3(-51,86.152f,6.7f); Vector3 angles7 = transform.root.eulerAngles; angles7.y = 106; transform.root.eulerAngles = angles7;
						break;
					}

					//some ohh particles
					Instantiate(teleport_particle, transform.position, Quaternion.identity);
					// The particle spawn and this flag repeat on every step while teleporting
					// stays true.
					GameManager.teleportingCam = true;
				}
				

				//// Assign Motor/Steering Inputs
				motorInput = Input.GetAxis("Vertical");

				//standard horizontal controlling
				if (Input.GetButton("Horizontal") || Input.GetAxisRaw("Horizontal") != 0)
				{
					// In FixedUpdate Time.deltaTime is the fixed step, so turnSense 5 with a 0.02
					// s step closes 10% of the gap to the raw axis per step.
					steeringInput = Mathf.Lerp( steeringInput, Input.GetAxisRaw("Horizontal"), GameManager.turnSense * Time.deltaTime );
				}
				//automatic recentring
				else steeringInput = Mathf.Lerp( steeringInput, 0, GameManager.turnRestore * Time.deltaTime );

				//// Handle Jumps 
				if (Input.GetButton("jump") && GameManager.jumping==false && Input.GetButton("jump"))
				{
					// Grounded and past the cooldown: one step of upward force, 7000 after the
					// superjump pickup, otherwise 3000.
					if (Time.fixedTime > nextJump && offGround == false)
					{
						if (GameManager.superjumpEnabled == false) {
							rigidbody.AddForce (Vector3.up*3000);
						}
						else rigidbody.AddForce (Vector3.up*7000);
						nextJump = (Time.fixedTime + 1f);

						GameManager.jumping = true;
					}
				}

				//// Handle Audio(engine)
				audio_engine.audio.pitch = motorTorque-0.8f;
				audio_engine.audio.volume = motorTorque/4;

				//// Handle Particles
				if (motorSpeed>0) { exhaust_l.minSize = exhaust_r.minSize = motorTorque/7; exhaust_l.maxSize = exhaust_r.maxSize = motorTorque/6; } else { exhaust_l.minSize = exhaust_r.minSize = exhaust_l.maxSize = exhaust_r.maxSize = 0.001f; }

				//// Handle Hangtime
				if (offGround == true)
				{
					// Tiers unlock at 1.8, 3 and 4 seconds of flight, so a 4.5 second flight
					// scores all three.
					flyTime += Time.deltaTime;

					if(flyTime > 4 && canHTI==true){ GameManager.hangTimeI++;
						//play sound
						if(canHTI) { StartCoroutine( playHangtime( hangTimeI ) ); } canHTI=false; 	
					}

					if(flyTime > 3 && canHTA==true){ GameManager.hangTimeA++;
						//play sound
						if(canHTA) { StartCoroutine( playHangtime( hangTimeA ) ); } canHTA=false; 	
					}

					//hangtime
					if (flyTime > 1.8f && canHT==true){ GameManager.hangTime++; 
						//play sound
						if(canHT) { StartCoroutine( playHangtime( hangTime ) ); } canHT=false; 
					}
				}
				else
				{
					//// Handle Brake Lights/Braking rumble/skid sound
					if (Input.GetButton ("brake"))
					{
						if (WheelTrike.wheeloff == false || WheelTrike.wheeloff == false || WheelTrike.wheeloff == false)
						{
							// Removes about 10% of velocity per 0.02 s step.
							rigidbody.velocity = Vector3.Lerp (rigidbody.velocity, Vector3.zero, Time.deltaTime * 5);

							float skidVol = Vector3.Distance(rigidbody.velocity, Vector3.zero);
							// Skid volume is the remaining speed; the sound starts above 1 and is
							// stopped and muted once speed falls below 1.
							audio_brakes.audio.volume = skidVol;

							//play skid sound when full volume
							if(!audio_brakes.audio.isPlaying && skidVol > 1 && GameManager.instance.can_sfx()) { audio_brakes.audio.Play(); }

							//stop when lower volume
							if (skidVol < 1) { audio_brakes.audio.Stop(); audio_brakes.audio.volume = 0; }
						}
					}
					else { if (audio_brakes.audio.isPlaying) { audio_brakes.audio.Stop(); } }

					flyTime = 0; canHT=true; canHTI=true; canHTA=true;
				}

			}


			//// Steering Rotation Angles (front) /////
			if (frontWheelSteering)
			{
				// Uses steeringAngle from the previous step: direction (k, 0, 1 - |k|) with k =
				// input times angle/90, so input 1 and angle 45 gives (0.5, 0, 0.5), a 45 degree
				// turn.
				wheelFL.localRotation = wheelFR.localRotation = Quaternion.LookRotation (new Vector3 (steeringInput*(steeringAngle / 90), 0, 1 + -1 * Mathf.Abs (steeringInput*(steeringAngle / 90))));
			}


			////// Handle Motor and Acceleration /////
			motorTorque = Mathf.Lerp (maxTorque/30, minTorque/30, motorSpeed / maxMotorSpeed) * Mathf.Abs (motorInput);

			// Torque falls from maxTorque/30 at rest to minTorque/30 at maxMotorSpeed, times
			// throttle: 60 and 30 at half speed give 1.5. The floor of 1 keeps the drag step and
			// AddForceOnMotor from dividing by zero.
			if (motorTorque < 1){ motorTorque = 1;}

			// Acceleration fades to zero at maxMotorSpeed, capping speed: maxAcceleration 20 at
			// half speed gives 10.
			motorAccel = Mathf.Lerp (maxAcceleration, 0, motorSpeed / maxMotorSpeed);
			// Steering range narrows with body speed, from maxSteeringAngle at rest to
			// minSteeringAngle at highSpeed and beyond.
			steeringAngle = Mathf.Lerp (maxSteeringAngle, minSteeringAngle, rigidbody.velocity.magnitude / highSpeed);

			//// Apply Variables
			motorSpeed += motorInput * motorAccel / motorMass * Time.fixedDeltaTime;
			// Wheels get the speed after acceleration but before drag.
			scriptWheelFL.speed = scriptWheelFR.speed = scriptWheelM.speed = motorSpeed;
			// Higher torque means less drag: speed 10, drag 2, torque 1 and a 0.02 s step lose
			// 0.4.
			motorSpeed += motorSpeed * -1 * motorDrag / motorTorque * Time.fixedDeltaTime;


			///////// check if wheels are off land
			if (WheelTrike.wheeloff == true && WheelTrike.wheeloff == true && WheelTrike.wheeloff == true && col_onGround == false)
			{
				// Airborne only when the wheel flag says off and no collision contact remains;
				// anything else counts as grounded.
				offGround = true;
			}
			else
			{
				// The bump plays only on the step the car lands.
				if (offGround == true && GameManager.instance.can_sfx()) { bump.audio.Play(); }
				offGround = false; cansuperspin = true;
			}

			//look for crazy stuff
			if(rigidbody.angularVelocity.magnitude > 4) { GameManager.rotScore += (int)Mathf.Round(rigidbody.angularVelocity.magnitude/2); spinner += Time.deltaTime;
				// After 0.6 s of continuous spin with super spin armed, shows the graphic;
				// superSpin counts only if the spin sound was not already playing.
				if(spinner > 0.6f && cansuperspin) { cansuperspin = false;
					superspinout.guiElement.enabled = true;
					if(!audio_spinout.audio.isPlaying) { audio_spinout.audio.Play(); GameManager.superSpin++; }
				}
			}
			else{ spinner = 0; superspinout.guiElement.enabled = false; }
		}
	}

	/// <summary>
	/// Scaled down by current torque: force 3 at torque 1.5 adds 2.
	/// </summary>
	public void AddForceOnMotor(float force) {
		motorSpeed += force / motorTorque;
	}

	/// <summary>
	/// A name containing "bonus" is a pickup matched by the first type substring it contains; it is
	/// destroyed with a sound even when no type matches.
	/// </summary>
	public void OnTriggerEnter(Collider collision)
	{
		//check bonus items
		if (collision.collider.name.IndexOf("bonus") > -1)
		{
			//handle bonus code
			//score bonus = 100
			if (collision.collider.name.IndexOf("100p") > -1)
			{
				Instantiate(green_particles, this.transform.position, this.transform.rotation);
				GameManager.bonScore += 100; GameManager.bon100++;
			}
			//score bonus = 5000
			else if (collision.collider.name.IndexOf("5000p") > -1)
			{
				Instantiate(pink_particles, this.transform.position, this.transform.rotation);
				GameManager.bonScore += 5000; GameManager.bon5000++;
			}
			//score bonus = 500
			else if (collision.collider.name.IndexOf("500p") > -1)
			{
				Instantiate(yellow_particles, this.transform.position, this.transform.rotation);
				GameManager.bonScore += 500; GameManager.bon500++;
			}
			//nitro
			else if (collision.collider.name.IndexOf("nitro") > -1)
			{
				Instantiate(blue_particles, this.transform.position, this.transform.rotation);
				GameManager.bonScore += 2500; GameManager.nitroEnabled = true; GameManager.nitroTime = 50;
			}
			//teleport
			else if (collision.collider.name.IndexOf("teleport") > -1)
			{
				Instantiate(teleport_particle, this.transform.position, this.transform.rotation);
				// Sets the teleport stock back to 3 rather than adding to it.
				GameManager.bonScore += 2500; GameManager.teleportEnabled = true; GameManager.teleports = 3;
			}
			//mirror
			else if (collision.collider.name.IndexOf("mirror") > -1)
			{
				Instantiate(red_particles, this.transform.position, this.transform.rotation);
				GameManager.bonScore += 2500; GameManager.mirrorEnabled = true;
			}
			//superjump
			else if (collision.collider.name.IndexOf("jump") > -1)
			{
				Instantiate(yellow_particles, this.transform.position, this.transform.rotation);
				GameManager.bonScore += 2500; GameManager.superjumpEnabled = true;
			}

			//remove item
			if (GameManager.instance.can_sfx()) { audioBonus.audio.Play(); }
			Destroy(collision.collider.gameObject);
		}
		//must be a wall
		else { if (GameManager.instance.can_sfx()) { bump.audio.Play(); } }
	}

	/// <summary>
	/// Reported each physics step per contact, so the flag returns after an exit while other
	/// contacts remain.
	/// </summary>
	public void OnCollisionStay(Collision collision)
	{
		col_onGround = true;
	}

	public void OnCollisionExit(Collision collision)
	{
		col_onGround = false;
	}

	/// <summary>
	/// Sets the center of mass and links each wheel script back to this car; FixedUpdate writes to
	/// these scripts, so this must run first.
	/// </summary>
	public void Main() // This function is called as soon as the script is enabled
	{
		this.rigidbody.centerOfMass = centerOfMass;
		scriptWheelFL = (WheelTrike)wheelFL.GetComponent( typeof(WheelTrike) );
		scriptWheelFR = (WheelTrike)wheelFR.GetComponent( typeof(WheelTrike) );
		scriptWheelM = (WheelTrike)wheelM.GetComponent( typeof(WheelTrike) );
		scriptWheelFL.car = this; scriptWheelFR.car = this; scriptWheelM.car = this;

		if (frontWheelDrive)
		{
			// Only frontWheelDrive is checked; the middle wheel's driven flag is left as it was.
			scriptWheelFL.driven = scriptWheelFR.driven = true;
		}
	}

}
