using System;
using System.Collections;
using UnityEngine;
using CompilerGenerated;

/// <summary>
/// The race controller of each level scene: spawns the chosen car, counts down, runs the clock and
/// ends the run.
/// </summary>
[Serializable]
public class gameTimer : MonoBehaviour
{
	public static GameObject rev_mirror;

	public static Camera camPOV;

	public GameObject car1;

	public GameObject car2;

	public GameObject car3;

	public GameObject car4;

	public GameObject car5;

	public Camera camMain;

	public Camera camTop;

	public GameObject speedo;

	public GUIText countdown;

	public GUIText timer;

	public AudioClip timeUp;

	private GameObject car;

	public GameObject ___car() { return car; }

	public void ___car(GameObject value) { car = value; }

	public void Awake()
	{
		// Start spawns car1, so the title's choice is put there.
		switch (GameManager.car_choice)
		{
			case 2: car1 = car2;
			break;
			case 3: car1 = car3;
			break;
			case 4: car1 = car4;
			break;
			case 5: car1 = car5;
			break;
		}
	}

	public IEnumerator Start()
	{
		return new Start___generator116_Enumerator(this);
	}

	public void Update()
	{
		if (GameManager.can_start && GameManager.gameRunning)
		{
			// Timed runs count down from gameTime, crazy runs count up from 0.
			if (GameManager.gameMode == "timed")
			{
				GameManager.gameTimer -= Time.deltaTime;
				if (GameManager.gameTimer <= 0)
				{
					GameManager.gameTimer = 0;
					end_run();
				}
			}
			else
				GameManager.gameTimer += Time.deltaTime;
			timer.text = "" + (int)GameManager.gameTimer;
			if (Input.GetKeyDown("escape"))
				end_run();
		}
		if (Input.GetKeyDown("p"))
		{
			GameManager.pausing = !GameManager.pausing;
			Time.timeScale = GameManager.pausing ? 0 : 1;
		}
		// "c" cycles the cameras: main, top, the car's own.
		if (Input.GetKeyDown("c"))
		{
			if (camMain.enabled) { camMain.enabled = false; camTop.enabled = true; }
			else if (camTop.enabled) { camTop.enabled = false; camPOV.enabled = true; }
			else { camPOV.enabled = false; camMain.enabled = true; }
		}
		if (Input.GetKeyDown("r"))
			rev_mirror.SetActiveRecursively(!rev_mirror.active);
		// Signed forward speed in mph.
		if (car)
			GameManager.speedoRPM = car.transform.InverseTransformDirection(car.rigidbody.velocity).z * 2.237f;
	}

	/// <summary>
	/// Stops the controls, plays the time-up clip and returns to the title, where score_manager
	/// sums up the run.
	/// </summary>
	public void end_run()
	{
		GameManager.can_start = false;
		StartCoroutine(playSound(timeUp));
		StartCoroutine(Waiting(3f, "_Title"));
	}

	public IEnumerator countdown_go()
	{
		return new countdown_go___generator115_Enumerator(this);
	}

	public IEnumerator playSound(object clip)
	{
		return new playSound___generator118_Enumerator(clip, this);
	}

	public static IEnumerator Waiting(object t, object level)
	{
		return new Waiting___generator117_Enumerator(t, level);
	}

	/// <summary>
	/// The level's spawn point, the same one CarTrike's teleport jumps to.
	/// </summary>
	public object return_spawn_point()
	{
		switch (GameManager.env_choice)
		{
			case 1: return new Vector3(-22.75653f,33.09817f,20.30738f);
			case 2: return new Vector3(37.47677f,13.43068f,11.34951f);
			case 3: return new Vector3(-0.9911242f,13.64527f,-28.97608f);
			case 4: return new Vector3(7.778069f,8.30661f,32.73332f);
			case 5: return new Vector3(-2.88f,61,-1.564f);
			case 6: return new Vector3(-53.171f,96.474f,23.525f);
			case 7: return new Vector3(-51,86.152f,6.7f);
		}
		return Vector3.zero;
	}
}
