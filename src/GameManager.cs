/*
 * Holds the game's shared state as static fields that the other scripts read and write directly,
 * and keeps one persistent object that owns the background music. Awake loads saved settings from
 * PlayerPrefs, keeps this object and the music transform alive across scene loads, and selects a
 * music track. Start turns the steering options into tuning values and then loads the "_Demo"
 * scene. The option screens change the opt_ fields and call back through instance to adj_Steering,
 * music_track_change, music_start and music_stop. can_sfx and can_music read the shared opt_sound
 * value.
 */
using System;
using UnityEngine;

[Serializable]
public	class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. The option scripts call through it, so a GameManager must have woken before
	/// any of them starts.
	/// </summary>
	public static	GameManager instance;

	public static	bool JNR = true;

	public static	string version = "1.3";

	public static	bool pausing = false;

	public static	int highscore = 0;

	public static	int rotScore = 0;

	public static	int bonScore = 0;

	public static	float genScore = 0f;

	public static	bool colliding = false;

	public static	bool jumping = false;

	public static	bool resetting = false;

	public static	bool mirroring = false;

	public static	bool teleporting = false;

	public static	bool teleportingCam = false;

	public static	string gameMode = "";

	public static	string uemail = "";

	public static	string uname = "";

	public static	string userid = "";

	public static	float gameTime = 60f;

	public static	float gameTimer = 0f;

	public static	float countdowntogo = 3f;

	public static	bool isAdvertising = true;

	public static	bool gameRunning = false;

	public static	float speedoRPM = 0f;

	public static	int camcolliding = 0;

	/// <summary>
	/// Steering sensitivity level. adj_Steering maps levels 1 to 4 onto turnSense.
	/// </summary>
	public static	int opt_sensitivity = 2;

	/// <summary>
	/// Level 1 to 4 that adj_Steering maps onto turnRestore.
	/// </summary>
	public static	int opt_gravity = 2;

	public static	int opt_fps = 0;

	public static	int opt_saving = 1;

	public static	int opt_music = 1;

	/// <summary>
	/// Sound mode: 0 plays nothing, 1 plays effects only, 2 plays music only, 3 plays both, as
	/// decoded by can_sfx and can_music.
	/// </summary>
	public static	int opt_sound = 3;

	public static	int opt_mirror = 1;

	public static	int opt_speedo = 1;

	/// <summary>
	/// Set by adj_Steering from opt_sensitivity. It holds its initial value until adj_Steering
	/// runs.
	/// </summary>
	public static	float turnSense = 3f;

	public static	float turnRestore = 3f;

	/// <summary>
	/// Speed multiplier that nitroManager switches between 1 and 2.5.
	/// </summary>
	public static	float nitro = 1f;

	/// <summary>
	/// Nitro reserve, which nitroManager keeps at or below about 50.
	/// </summary>
	public static	float nitroTime = 50f;

	public static	bool nitroEnabled = false;

	public static	bool mirrorEnabled = false;

	public static	bool superjumpEnabled = false;

	public static	bool teleportEnabled = false;

	public static	int teleports = 3;

	public static	int wheelsoff = 0;

	public static	int hangTime = 0;

	public static	int hangTimeA = 0;

	public static	int hangTimeI = 0;

	public static	int filterHS = 1;

	public static	int filterGS = 1;

	public static	int filterC = 1;

	public static	int filterL = 1;

	public static	int filterNumber = 0;

	public static	int car_choice = 1;

	public static	int env_choice = 1;

	public static	Quaternion car_spin = Quaternion.identity;

	public static	int bon100 = 0;

	public static	int bon500 = 0;

	public static	int bon5000 = 0;

	public static	int superSpin = 0;

	public static	bool can_start = false;

	/// <summary>
	/// Transform whose AudioSource plays the music. Every music method reaches the source through
	/// audio, so this must be assigned and must carry one.
	/// </summary>
	public	UnityEngine.Transform audioclip;

	public	UnityEngine.AudioClip Track1;

	public	UnityEngine.AudioClip Track2;

	public	UnityEngine.AudioClip Track3;

	public	UnityEngine.AudioClip Track4;

	public void Awake()
	{
		instance = this;
		// Both the component and the music transform must survive the scene load in Start, or the
		// music and the static settings holder would be destroyed.
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(audioclip);
		// GetInt and GetString return 0 or "" for missing keys, so on a first run these fields
		// replace their initializers with 0 or "".
		highscore = PlayerPrefs.GetInt("High Score");
		gameMode = PlayerPrefs.GetString("gameMode");
		userid = PlayerPrefs.GetString("userid");
		uname = PlayerPrefs.GetString("name");
		uemail = PlayerPrefs.GetString("email");
		filterHS = PlayerPrefs.GetInt("filterHS");
		filterGS = PlayerPrefs.GetInt("filterGS");
		filterC = PlayerPrefs.GetInt("filterC", 0);
		filterL = PlayerPrefs.GetInt("filterL", 0);
		// The car and environment choices are not read from prefs and restart at 1 on every
		// launch.
		car_choice = 1;
		env_choice = 1;
		opt_sensitivity = PlayerPrefs.GetInt("opt_sensitivity", opt_sensitivity);
		opt_gravity = PlayerPrefs.GetInt("opt_gravity", opt_gravity);
		opt_fps = PlayerPrefs.GetInt("opt_fps", opt_fps);
		// opt_saving is not read back. It is set to 0 each launch, whatever opt_save stored.
		opt_saving = 0;
		opt_sound = PlayerPrefs.GetInt("opt_sound", opt_sound);
		opt_music = PlayerPrefs.GetInt("opt_music", opt_music);
		opt_mirror = PlayerPrefs.GetInt("opt_mirror", opt_mirror);
		opt_speedo = PlayerPrefs.GetInt("opt_speedo", opt_speedo);
		// Runs after opt_music is loaded, so the saved track is the one selected.
		music_track_change();
	}
	
	public void Start()
	{
		adj_Steering();
		// Overrides the gameMode just loaded from prefs before the demo scene opens.
		gameMode = "crazy";
		Application.LoadLevel("_Demo");
	}
	
	/// <summary>
	/// Level 3 gives turnSense 4.5. A level outside 1 to 4 leaves the value unchanged.
	/// </summary>
	public void adj_Steering()
	{
		if (opt_sensitivity == 1)
			turnSense = 1f;
		else if (opt_sensitivity == 2)
			turnSense = 2.5f;
		else if (opt_sensitivity == 3)
			turnSense = 4.5f;
		else if (opt_sensitivity == 4)
			turnSense = 6f;
		// Level 1 gives turnRestore 2. Each higher level adds 2, up to 8 at level 4.
		if (opt_gravity == 1)
			turnRestore = 2f;
		else if (opt_gravity == 2)
			turnRestore = 4f;
		else if (opt_gravity == 3)
			turnRestore = 6f;
		else if (opt_gravity == 4)
			turnRestore = 8f;
	}
	
	public void music_volume(object v)
	{
		// Convert.ToSingle accepts any IConvertible value, such as a boxed double or a numeric
		// string, and throws on anything else.
		audioclip.audio.volume = Convert.ToSingle(v);
	}
	
	public void music_stop()
	{
		audioclip.audio.Stop();
	}
	
	public void music_start()
	{
		// Music plays only when opt_sound is 2 or 3. The isPlaying check keeps a running track
		// from restarting.
		if (can_music())
		{
			if (!audioclip.audio.isPlaying)
				audioclip.audio.Play();
		}
	}
	
	public void music_track_change()
	{
		// An opt_music outside 1 to 4 keeps the current clip but still tries to start playback.
		if (opt_music == 1)
			audioclip.audio.clip = Track1;
		else if (opt_music == 2)
			audioclip.audio.clip = Track2;
		else if (opt_music == 3)
			audioclip.audio.clip = Track3;
		else if (opt_music == 4)
			audioclip.audio.clip = Track4;
		music_start();
	}
	
	public void OnApplicationQuit()
	{
		audioclip.audio.Stop();
	}
	
	public bool can_sfx()
	{
		// True for sound modes 1 and 3.
		if ((opt_sound == 1) || (opt_sound == 3))
			return true;
		return false;
	}
	
	public bool can_music()
	{
		// True for sound modes 2 and 3. A mode above 3 would also pass.
		if (opt_sound > 1)
			return true;
		return false;
	}
}
