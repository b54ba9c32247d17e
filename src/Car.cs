/*
 * Drives the player's car each physics step. It reads steering, throttle, jump, reset and brake
 * input, derives motor torque, acceleration and speed, and hands that speed to the four Wheel
 * scripts. Being on the ground depends on the Wheel scripts' static wheeloff flag and on this
 * body's own collision stay and exit events. That state gates jumping, resetting, braking and the
 * hang-time awards. Airtime, spin and bonus pickups are counted in static GameManager fields.
 * Start shares the mirror and point-of-view camera with gameTimer.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.CompilerServices;

[System.Serializable]
public partial class Car : MonoBehaviour
{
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
	
	public Transform wheelBL;
	
	public Transform wheelBR;
	
	public Transform audioBonus;
	
	/// <summary>
	/// Each hang-time award fires at most once per flight; all three are re-armed on landing.
	/// </summary>
	private bool canHT = true;
	
	private bool canHTI = true;
	
	private bool canHTA = true;
	
	private GameObject superspinout;
	
	private GameObject rev_mirror;
	
	private GameObject gameStatus;
	
	/// <summary>
	/// Seconds off the ground in the current flight, reset to zero on landing.
	/// </summary>
	private float flyTime = 0;
	
	private float flyTimeA = 0;
	
	private float flyTimeI = 0;
	
	private int z_ang = 0;
	
	private int y_ang = 0;
	
	private int x_ang = 0;
	
	private RaycastHit hit;
	
	/// <summary>
	/// Starts true, so the first ground contact after spawning plays the bump sound once.
	/// </summary>
	private bool offGround = true;
	
	/// <summary>
	/// Set by OnCollisionStay and cleared by OnCollisionExit; the car counts as airborne only when
	/// this is false.
	/// </summary>
	private bool col_onGround = true;
	
	/// <summary>
	/// Fixed-time stamps before which another jump or reset is refused; each is set one second
	/// ahead when used.
	/// </summary>
	private float nextJump = 0f;
	
	private float nextReset = 0f;
	
	private float nextMirror = 0f;
	
	/// <summary>
	/// Seconds of continuous fast spinning, cleared as soon as the spin slows.
	/// </summary>
	private float spinner = 0;
	
	/// <summary>
	/// Allows one super-spin award, re-armed on each ground contact.
	/// </summary>
	private bool cansuperspin = false;
	
	public bool frontWheelSteering = false;
	
	public bool rearWheelSteering = false;
	
	public bool frontWheelDrive = false;
	
	public bool rearWheelDrive = false;
	
	public float minSteeringAngle = 0;
	
	public float maxSteeringAngle = 0;
	
	public float highSpeed = 0;
	
	public float motorMass = 1;
	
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
	
	private Wheel scriptWheelFL;
	
	private Wheel scriptWheelFR;
	
	private Wheel scriptWheelBL;
	
	private Wheel scriptWheelBR;
	
	private gameTimer scriptGameStatus;
	
	public Car() {}
	
	/// <summary>
	/// Hides the point-of-view camera and the spinout text until they are needed, and shows the
	/// mirror only when opt_mirror is nonzero.
	/// </summary>
	public virtual void Start ()
	{
		superspinout = GameObject.Find("superspinout");
		rev_mirror = transform.FindChild("Mirror").gameObject;
		gameTimer.rev_mirror = rev_mirror;
		if (GameManager.opt_mirror != 0)
		{
		    rev_mirror.SetActiveRecursively(true);
		}
		else
		{
		    rev_mirror.SetActiveRecursively(false);
		}
		gameTimer.camPOV = camPOV;
		camPOV.enabled = false;
		superspinout.guiElement.enabled = false;
	}
	
	public virtual void FixedUpdate ()
	{
		// While paused the whole step is skipped. Without can_start only input is ignored;
		// steering, torque and speed still update below.
		if (!GameManager.pausing)
		{
			if (GameManager.can_start)
			{
				// Reset lifts the car 0.35 units and zeroes its roll to right a flipped car. It
				// only works on the ground and at most once a second.
				if (Input.GetButtonDown("reset") && !GameManager.resetting && Input.GetButtonDown("reset") && Time.fixedTime > nextReset && !offGround)
				{
					transform.position = transform.position + new Vector3 (0,.35f,0);
					z_ang = 0;
					Vector3 eulerAngles = transform.eulerAngles;
					eulerAngles.z = z_ang;
					transform.eulerAngles = eulerAngles;
					nextReset = (Time.fixedTime + 1);
					GameManager.resetting = true;
				}
				motorInput = Input.GetAxis("Vertical");
				if (Input.GetButton("Horizontal") || Input.GetAxisRaw("Horizontal") != 0)
				{
					// Eases steering toward the raw axis: with turnSense 5 and deltaTime 0.02, t
					// is 0.1, so from 0 toward 1 the first step gives 0.1.
					steeringInput = Mathf.Lerp(steeringInput, Input.GetAxisRaw("Horizontal"), GameManager.turnSense * Time.deltaTime);
				}
				else
				{
					// With no steering input, steering drifts back to zero at the turnRestore
					// rate.
					steeringInput = Mathf.Lerp(steeringInput, 0, GameManager.turnRestore * Time.deltaTime);
				}
				if (Input.GetButton("jump") && !GameManager.jumping && Input.GetButton("jump") && Time.fixedTime > nextJump && !offGround)
				{
					// The upward jump impulse is 3000, or 7000 with superjump enabled.
					if (!GameManager.superjumpEnabled)
					{
						rigidbody.AddForce(Vector3.up * 3000);
					}
					else
					{
						rigidbody.AddForce(Vector3.up * 7000);
					}
					nextJump = (Time.fixedTime + 1);
					GameManager.jumping = true;
				}
				// Engine pitch and volume follow torque: at the floor torque of 1, pitch is 0.2
				// and volume 0.25.
				audio_engine.audio.pitch = motorTorque - 0.8f;
				audio_engine.audio.volume = motorTorque / 4;
				if (motorSpeed > 0)
				{
					// Exhaust size scales with torque: torque 3.5 gives minSize 0.5 and maxSize
					// about 0.58.
					exhaust_l.minSize = (exhaust_r.minSize = (motorTorque / 7));
					exhaust_l.maxSize = (exhaust_r.maxSize = (motorTorque / 6));
					if (GameManager.car_choice == 1)
					{
						// For car choice 1 the exhaust also blows backward at half the torque:
						// torque 4 gives z velocity -2.
						float exhaustZ = motorTorque / 2 * -1;
						Vector3 exhaustVelocityR = exhaust_r.localVelocity;
						exhaustVelocityR.z = exhaustZ;
						exhaust_r.localVelocity = exhaustVelocityR;
						Vector3 exhaustVelocityL = exhaust_l.localVelocity;
						exhaustVelocityL.z = exhaustZ;
						exhaust_l.localVelocity = exhaustVelocityL;
					}
				}
				else
				{
					// When the motor is not moving forward, the exhaust shrinks to a
					// near-invisible 0.001.
					exhaust_l.minSize = (exhaust_r.minSize = (exhaust_l.maxSize = (exhaust_r.maxSize = 0.001f)));
				}
				if (offGround)
				{
					// A 4.5 second flight earns all three awards, at 1.8, 3 and 4 seconds, each
					// counted and voiced once.
					flyTime += Time.deltaTime;
					if (flyTime > 4 && canHTI == true)
					{
						GameManager.hangTimeI++;
						if (canHTI == true)
						{
							StartCoroutine(playHangtime(hangTimeI));
						}
						canHTI = false;
					}
					if (flyTime > 3 && canHTA == true)
					{
						GameManager.hangTimeA++;
						if (canHTA == true)
						{
							StartCoroutine(playHangtime(hangTimeA));
						}
						canHTA = false;
					}
					if (flyTime > 1.8f && canHT == true)
					{
						GameManager.hangTime++;
						if (canHT == true)
						{
							StartCoroutine(playHangtime(hangTime));
						}
						canHT = false;
					}
				}
				else
				{
					if (Input.GetButton("brake"))
					{
						if (Wheel.wheeloff == false || Wheel.wheeloff == false || Wheel.wheeloff == false || Wheel.wheeloff == false)
						{
							// Braking eases velocity toward zero at 5 times deltaTime per step,
							// and only works while grounded.
							rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, Time.deltaTime * 5);
							// Brake sound volume follows speed. The sound starts only above speed
							// 1 and stops below it.
							float dis = Vector3.Distance(rigidbody.velocity, Vector3.zero);
							audio_brakes.audio.volume = dis;
							if (!audio_brakes.audio.isPlaying && dis > 1 && GameManager.instance.can_sfx())
							{
								audio_brakes.audio.Play();
							}
							if (dis < 1)
							{
								audio_brakes.audio.Stop();
								audio_brakes.audio.volume = 0;
							}
						}
					}
					else
					{
						if (audio_brakes.audio.isPlaying)
						{
							audio_brakes.audio.Stop();
						}
					}
					// Landing clears the flight timer and re-arms all three hang-time awards.
					flyTime = 0;
					canHT = true;
					canHTI = true;
					canHTA = true;
				}
			}
			if (frontWheelSteering)
			{
				// The front wheels aim along x = input × angle / 90 and z = 1 − |x|. With input
				// 0.5 and angle 30, x ≈ 0.167 and z ≈ 0.833, about 11° of turn.
				wheelFL.localRotation = (wheelFR.localRotation = Quaternion.LookRotation(new Vector3(steeringInput * (steeringAngle / 90), 0, 1 + (-1*Mathf.Abs(steeringInput * (steeringAngle / 90))))));
			}
			// Torque falls from maxTorque/30 toward minTorque/30 as speed nears maxMotorSpeed,
			// scaled by throttle. With 150 and 60 at half speed and full throttle this gives 3.5.
			// The floor of 1 keeps the divisions by torque from shrinking below 1.
			motorTorque = Mathf.Lerp(maxTorque / 30, minTorque / 30, motorSpeed / maxMotorSpeed) * Mathf.Abs(motorInput);
			if (motorTorque < 1)
			{
				motorTorque = 1;
			}
			// Acceleration drops linearly to zero at maxMotorSpeed, and steering narrows from max
			// to min as body speed reaches highSpeed.
			motorAccel = Mathf.Lerp(maxAcceleration, 0, motorSpeed / maxMotorSpeed);
			steeringAngle = Mathf.Lerp(maxSteeringAngle, minSteeringAngle, rigidbody.velocity.magnitude / highSpeed);
			motorSpeed += (motorInput * motorAccel / motorMass) * Time.fixedDeltaTime;
			// Wheels receive the speed after acceleration but before the drag below is applied.
			scriptWheelFL.speed = (scriptWheelFR.speed = motorSpeed);
			scriptWheelBL.speed = (scriptWheelBR.speed = motorSpeed);
			// Drag is proportional to speed and inversely to torque, so higher torque loses less
			// speed.
			motorSpeed += (((motorSpeed * -1) * motorDrag / motorTorque) * Time.fixedDeltaTime);
			// The car lands when either test fails, and the bump sound plays only on the
			// airborne-to-grounded change.
			if (Wheel.wheeloff && Wheel.wheeloff && Wheel.wheeloff && Wheel.wheeloff && !col_onGround)
			{
				offGround = true;
			}
			else
			{
				if (offGround && GameManager.instance.can_sfx())
				{
					bump.audio.Play();
				}
				offGround = false;
				cansuperspin = true;
			}
            // Above 4 rad/s, half the spin rate, rounded, is added to rotScore every step. At 8
            // rad/s that is 4 a step.
            if (rigidbody.angularVelocity.magnitude > 4)
			{
				GameManager.rotScore = (int)(GameManager.rotScore + Mathf.Round(rigidbody.angularVelocity.magnitude / 2));
				spinner += Time.deltaTime;
				// After 0.6 seconds of spin the spinout text shows; superSpin is counted only if
				// the spinout sound is not already playing.
				if (spinner > 0.6f && cansuperspin == true)
				{
					cansuperspin = false;
					superspinout.guiElement.enabled = true;
					if (!audio_spinout.audio.isPlaying)
					{
						audio_spinout.audio.Play();
						GameManager.superSpin++;
					}
				}
			}
			else
			{
				// Slowing below the threshold restarts the spin timer and hides the text.
				spinner = 0;
				superspinout.guiElement.enabled = false;
			}
		}
	}
	
	public virtual void AddForceOnMotor (float force)
	{
		// External force is divided by the current torque: force 10 at torque 2 adds 5 to
		// motorSpeed.
		motorSpeed = (motorSpeed + (force / motorTorque));
	}
	
	public virtual void OnTriggerEnter (Collider collision)
	{
		// "5000p" is tested before "500p", since any name containing "5000p" also contains "500p".
		// Any bonus, even one with no value tag, plays the sound and is destroyed.
		if (collision.collider.name.IndexOf("bonus") > -1)
		{
			if (collision.collider.name.IndexOf("100p") > -1)
			{
			    // Each value tag spawns its coloured particles and adds its points and pickup
			    // count.
			    Instantiate(green_particles, transform.position, transform.rotation);
				GameManager.bonScore += 100;
				GameManager.bon100++;
			}
			else if (collision.collider.name.IndexOf("5000p") > -1)
			{
			    Instantiate(pink_particles, transform.position, transform.rotation);
				GameManager.bonScore += 5000;
				GameManager.bon5000++;
			}
			else if (collision.collider.name.IndexOf("500p") > -1)
			{
			    Instantiate(yellow_particles, transform.position, transform.rotation);
				GameManager.bonScore += 500;
				GameManager.bon500++;
			}
			if (GameManager.instance.can_sfx())
			{
			    audioBonus.audio.Play();
			}
			// Destroying the pickup stops it from being counted again.
			Destroy(collision.collider.gameObject);
		}
	}
	
	public virtual void OnCollisionStay (Collision collision)
	{
		// Contact with any collider keeps the body counted as grounded.
		col_onGround = true;
	}
	
	public virtual void OnCollisionExit (Collision collision)
	{
		col_onGround = false;
	}
	
	/// <summary>
	/// The engine calls Main when the script wakes, so the wheel scripts are set before
	/// FixedUpdate uses them.
	/// </summary>
	public virtual void Main ()
	{
		// Applies the inspector's centre of mass, then links each wheel's script back to this car.
		rigidbody.centerOfMass = centerOfMass;
		scriptWheelFL = wheelFL.GetComponent(typeof(Wheel)) as Wheel;
		scriptWheelFR = wheelFR.GetComponent(typeof(Wheel)) as Wheel;
		scriptWheelBL = wheelBL.GetComponent(typeof(Wheel)) as Wheel;
		scriptWheelBR = wheelBR.GetComponent(typeof(Wheel)) as Wheel;
		scriptWheelFL.car = this;
		scriptWheelFR.car = this;
		scriptWheelBL.car = this;
		scriptWheelBR.car = this;
		// Both drive flags may be set, making all four wheels driven.
		if (frontWheelDrive)
		{
			scriptWheelFL.driven = (scriptWheelFR.driven = true);
		}
		if (rearWheelDrive)
		{
			scriptWheelBL.driven = (scriptWheelBR.driven = true);
		}
	}
}
