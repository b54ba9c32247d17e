// The host's part: builds each scene that the scripts load, with the project's scripts and their inspector
// values. Art is blank placeholders; audio clips only have lengths.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Scene names in level order: index i holds the scene of level i + 1, so "_Level3" builds
	/// Level(3).
	/// </summary>
	public static readonly string[] Levels = { "_Level1", "_Level2", "_Level3", "_Level4", "_Level5", "_Level6", "_Level7" };

	public static void Register()
	{
		Host.RegisterScene("_Boot", Boot);
		Host.RegisterScene("_Demo", Demo);
		Host.RegisterScene("_Title", Title);
		Host.RegisterScene("_Options", Options);
		Host.RegisterScene("_Instructions", Instructions);
		// level is declared inside the loop so that each lambda keeps its own number; capturing i
		// would leave all seven reading its final value 7, so each would build Level(8).
		for (int i = 0; i < Levels.Length; i++) { int level = i + 1; Host.RegisterScene(Levels[i], () => Level(level)); }
	}

	// ---- helpers ----
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		// The parent is set before the position so that x, y and z are local to the parent;
		// without a parent they are world coordinates.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
	/// <summary>
	/// Each call makes a new texture, so two calls with one name give two distinct objects that
	/// share only the name.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }
	static AudioClip Clip(string name, float length) { return new AudioClip(name, length); }
	static AudioSource Sound(GameObject go, AudioClip clip) { AudioSource a = Add<AudioSource>(go); a.clip = clip; return a; }
	static GUIText Text(string name, string text, Transform parent = null)
	{
		GUIText t = Add<GUIText>(Make(name, parent));
		t.text = text;
		return t;
	}
	static GUITexture Picture(string name, Texture texture, Transform parent = null)
	{
		GUITexture t = Add<GUITexture>(Make(name, parent));
		t.texture = texture;
		return t;
	}
	static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider b = Add<BoxCollider>(go);
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}
	static Camera MainCamera(string name = "Main Camera")
	{
		GameObject go = Make(name);
		// Unity's Camera.main finds cameras by this tag; every scene built here except _Boot calls
		// this once.
		go.tag = "MainCamera";
		return Add<Camera>(go);
	}
	static Texture2D[] Icons(string prefix, int count)
	{
		Texture2D[] icons = new Texture2D[count];
		// Names count from 1: Icons("car", 5) gives car1 to car5 in slots 0 to 4.
		for (int i = 0; i < count; i++) icons[i] = Tex(prefix + (i + 1));
		return icons;
	}

	// ---- the boot scene: the GameManager with its music ----
	static void Boot()
	{
		GameObject music = Make("Music");
		// The music source loops and starts with no clip; GameManager is handed its transform and
		// four 120-second tracks.
		Sound(music, null).loop = true;
		GameManager gm = Add<GameManager>(Make("GameManager"));
		gm.audioclip = music.transform;
		gm.Track1 = Clip("Track1", 120); gm.Track2 = Clip("Track2", 120);
		gm.Track3 = Clip("Track3", 120); gm.Track4 = Clip("Track4", 120);
	}

	// ---- the demo: a click goes on to the title ----
	static void Demo()
	{
		MainCamera();
		// Two separate objects are named "continue": one carries BackToMenu and the other the
		// picture.
		Add<BackToMenu>(Make("continue"));
		Add<GUITexture>(Make("continue")).texture = Tex("demo");
		GameObject on = Make("demo_light_on"), off = Make("demo_light_off");
		Add<Renderer>(on);
		// demo_light_on's renderer starts enabled and demo_light_off's disabled; BlinkText sits on
		// the first, with the second as its anchor.
		Add<Renderer>(off).enabled = false;
		BlinkText blink = Add<BlinkText>(on);
		blink.textAnchor = off.transform;
	}

	// ---- the title ----
	static void Title()
	{
		MainCamera();
		foreach (string mode in new[] { "menu_crazy", "menu_timed_60", "menu_timed_120", "menu_timed_180", "menu_timed_360" })
			Add<Start_Button>(Picture(mode, Tex(mode)).gameObject);
		Add<options>(Picture("options", Tex("options")).gameObject);
		Add<Instructions>(Picture("instructions", Tex("instructions")).gameObject);

		Material[] cubes = new Material[7];
		// All five cars share these seven materials through their swapCubeMap fields, and every
		// car stands at z = 5.
		for (int i = 0; i < 7; i++) cubes[i] = new Material("cube_env" + (i + 1));
		GameObject[] cars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			cars[i] = Make("carGO" + (i + 1), null, 0, 0, 5);
			Add<Renderer>(cars[i]);
			swapCubeMap swap = Add<swapCubeMap>(cars[i]);
			swap.cube1 = cubes[0]; swap.cube2 = cubes[1]; swap.cube3 = cubes[2]; swap.cube4 = cubes[3];
			swap.cube5 = cubes[4]; swap.cube6 = cubes[5]; swap.cube7 = cubes[6];
		}
		GUITexture carGui = Picture("car_gui", null);
		Texture2D[] carIcons = Icons("car", 5);
		foreach (string arrow in new[] { "car_left", "car_right" })
		{
			// Both arrows receive the same five icons, five cars and display; they differ only in
			// their objects' names.
			change_car c = Add<change_car>(Picture(arrow, Tex(arrow)).gameObject);
			c.car1 = carIcons[0]; c.car2 = carIcons[1]; c.car3 = carIcons[2]; c.car4 = carIcons[3]; c.car5 = carIcons[4];
			c.carGO1 = cars[0]; c.carGO2 = cars[1]; c.carGO3 = cars[2]; c.carGO4 = cars[3]; c.carGO5 = cars[4];
			c.car_gui = carGui;
		}
		GUITexture envGui = Picture("env_gui", null), backGui = Picture("back_gui", null);
		Texture2D[] env = Icons("env", 7), back = Icons("back", 7);
		foreach (string arrow in new[] { "env_left", "env_right" })
		{
			change_env e = Add<change_env>(Picture(arrow, Tex(arrow)).gameObject);
			e.env1 = env[0]; e.env2 = env[1]; e.env3 = env[2]; e.env4 = env[3]; e.env5 = env[4]; e.env6 = env[5]; e.env7 = env[6];
			e.back1 = back[0]; e.back2 = back[1]; e.back3 = back[2]; e.back4 = back[3]; e.back5 = back[4]; e.back6 = back[5]; e.back7 = back[6];
			e.env_gui = envGui; e.back_gui = backGui;
			e.carGO1 = cars[0]; e.carGO2 = cars[1]; e.carGO3 = cars[2]; e.carGO4 = cars[3]; e.carGO5 = cars[4];
		}

		Add<LoadWebsite>(Picture("website", Tex("website")).gameObject);
		// login is a text with no words, not a picture.
		Add<LoadWebsiteLogin>(Text("login", "").gameObject);
		Add<LoadWebsitePrivacy>(Picture("privacy", Tex("privacy")).gameObject);

		GameObject scores = Make("score_manager");
		score_manager sm = Add<score_manager>(scores);
		// The three parts are children of score_manager; lastscore is passed as its GameObject,
		// and the other two as the GUIText itself.
		sm.lastscore = Text("lastscore", "", scores.transform).gameObject;
		sm.highscores = Text("highscores", "", scores.transform);
		sm.ranks = Text("ranks", "", scores.transform);

		Texture2D boxOn = Tex("text_box_on"), boxOff = Tex("text_box_off");
		// Both backings start with the off texture. Each box is given its own backing as
		// textbox_mine and the other box's as textbox_other, and both boxes share the on and off
		// textures.
		GUITexture nameBack = Picture("name_box_back", boxOff), emailBack = Picture("email_box_back", boxOff);
		SetFocusAndType name = Add<SetFocusAndType>(Text("name_box", "Click here to enter name").gameObject);
		SetFocusAndType email = Add<SetFocusAndType>(Text("email_box", "Click here to enter email").gameObject);
		name.who = "name"; name.textbox_mine = nameBack.transform; name.textbox_other = emailBack.transform;
		email.who = "email"; email.textbox_mine = emailBack.transform; email.textbox_other = nameBack.transform;
		name.text_box_on = email.text_box_on = boxOn; name.text_box_off = email.text_box_off = boxOff;

		BlinkText press = Add<BlinkText>(Text("press_start", "Pick a mode").gameObject);
		press.textAnchor = cars[0].transform;
		// The logo texture is 256 by 128, and the y scale of 0.5 matches that 2:1 shape.
		Add<AspectCorrection>(Picture("logo", new Texture2D(256, 128) { name = "logo" }).gameObject).transform.localScale = new Vector3(1, 0.5f, 1);
	}

	// ---- options: a row for each setting, its icon and two arrows ----
	static void Options()
	{
		MainCamera();
		// Each lambda fills as many item fields as the setting has values: four for sensitivity,
		// gravity, music and sound, and two for the rest.
		Row<opt_sensitivity>(4, (o, i) => { o.item1 = i[0]; o.item2 = i[1]; o.item3 = i[2]; o.item4 = i[3]; });
		Row<opt_gravity>(4, (o, i) => { o.item1 = i[0]; o.item2 = i[1]; o.item3 = i[2]; o.item4 = i[3]; });
		Row<opt_fps>(2, (o, i) => { o.item1 = i[0]; o.item2 = i[1]; });
		Row<opt_save>(2, (o, i) => { o.item1 = i[0]; o.item2 = i[1]; });
		Row<opt_music>(4, (o, i) => { o.item1 = i[0]; o.item2 = i[1]; o.item3 = i[2]; o.item4 = i[3]; });
		Row<opt_sound>(4, (o, i) => { o.item1 = i[0]; o.item2 = i[1]; o.item3 = i[2]; o.item4 = i[3]; });
		Row<opt_Mirror>(2, (o, i) => { o.item1 = i[0]; o.item2 = i[1]; });
		Row<opt_Speedo>(2, (o, i) => { o.item1 = i[0]; o.item2 = i[1]; });
		Add<BackToMenu>(Picture("back", Tex("back")).gameObject);
	}

	static void Row<T>(int count, Action<T, Texture2D[]> icons) where T : MonoBehaviour
	{
		string name = typeof(T).Name;
		GameObject row = Make(name);
		// The row object is named after the script type, and its icons take that name plus an
		// index, so opt_fps gets opt_fps_1 and opt_fps_2.
		Texture2D[] items = Icons(name + "_", count);
		GUITexture icon = Picture("icon", null, row.transform);
		// Every row's arrows are named car_left and car_right, so each of those names occurs eight
		// times in this scene, once per row.
		foreach (string arrow in new[] { "car_left", "car_right" })
		{
			T script = Add<T>(Picture(arrow, Tex(arrow), row.transform).gameObject);
			icons(script, items);
			// item_gui is set by reflection because T is only known to be a MonoBehaviour; for a
			// type without a public item_gui field, GetField returns null and this line throws.
			typeof(T).GetField("item_gui").SetValue(script, icon);
		}
	}

	static void Instructions()
	{
		MainCamera();
		Add<BackToMenu>(Picture("back", Tex("back")).gameObject);
	}

	// ---- a level: ground, the race controller with the five cars, the HUD and the level's parts ----
	static void Level(int level)
	{
		GameObject timerGO = Make("gameTimer");
		Sound(timerGO, Clip("countdown_beep", 0.5f));
		// The spawn point follows GameManager.env_choice, not the level argument, and any choice
		// outside 1 to 7 gives Vector3.zero.
		gameTimer timer = Add<gameTimer>(timerGO);
		// The ground lies under the spawn point that gameTimer picks for the chosen level, its top where the spawned car's
		// body rests, so that the body's contact ends as the wheels lift it and a first jump counts as airborne.
		Vector3 spawn = (Vector3)timer.return_spawn_point();
		// Worked numbers: the box is 1 high and centred 0.65 below the spawn, so its top is at
		// spawn.y - 0.15. It is 60 wide and 140 long, reaching from 30 behind the spawn to 110
		// ahead.
		GameObject ground = Make("Level" + level + "_ground", null, spawn.x, spawn.y - 0.65f, spawn.z + 40);
		Box(ground, new Vector3(60, 1, 140));

		Camera main = MainCamera();
		// The main camera starts 2 above and 4 behind the spawn.
		main.transform.position = spawn + new Vector3(0, 2, -4);
		Add<SmoothFollow>(main.gameObject);
		Box(main.gameObject, new Vector3(0.5f, 0.5f, 0.5f));
		// The Rigidbody is kinematic, so forces and collisions do not move the camera; only its
		// scripts do.
		Add<Rigidbody>(main.gameObject).isKinematic = true;
		Add<CamCollider>(main.gameObject);
		// Top Camera gets no tag and no position; gameTimer's c key cycles between it, the main
		// camera and the car's POV camera.
		Camera top = Add<Camera>(Make("Top Camera"));

		GameObject hud = Make("HUD");
		GameObject speedo = Make("speedometer", hud.transform);
		// Both bars are 128 by 16 gauge textures, unlike the plain 64 by 64 placeholders.
		Add<GUITexture>(speedo).texture = new GaugeTexture(128, 16) { name = "speedo_bar" };
		Add<speedoManager>(speedo).speedotxt = Text("speedotxt", "000", speedo.transform);
		GameObject nitro = Make("nitro", hud.transform);
		Add<GUITexture>(nitro).texture = new GaugeTexture(128, 16) { name = "nitro_bar" };
		Add<nitroManager>(nitro);
		Text("superspinout", "SUPER SPIN OUT!", hud.transform);
		Scoring scoring = Add<Scoring>(Make("Scoring", hud.transform));
		Transform s = scoring.transform;
		scoring.rotScore = Text("rotScore", "", s); scoring.bonScore = Text("bonScore", "", s);
		scoring.bon100 = Text("bon100", "", s); scoring.bon500 = Text("bon500", "", s); scoring.bon5000 = Text("bon5000", "", s);
		scoring.ht = Text("ht", "", s); scoring.ht_A = Text("ht_A", "", s); scoring.ht_I = Text("ht_I", "", s);
		scoring.sspin = Text("sspin", "", s);
		GUIText fpsText = Text("fps", "", s);
		Add<fps>(fpsText.gameObject);
		// The fps text is also handed to Scoring, as its GameObject.
		scoring.gui_fps = fpsText.gameObject;

		timer.camMain = main; timer.camTop = top; timer.speedo = speedo;
		timer.countdown = Text("countdown", "", hud.transform);
		timer.timer = Text("timer", "", hud.transform);
		timer.timeUp = Clip("time_up", 1.5f);
		// The order matches GameManager.car_choice 1 to 5, which gameTimer.Awake copies into car1.
		// Choice 4 gives TRUK, the only car with a middle wheel, and choice 5 gives the trike.
		timer.car1 = CarPrefab("RAZOR", false);
		timer.car2 = CarPrefab("BUZZ", false);
		timer.car3 = CarPrefab("FLAME", false);
		timer.car4 = CarPrefab("TRUK", true);
		timer.car5 = TrikePrefab();

		// The light is 20 above the spawn, and the spinner sound 20 to its right.
		GameObject light = Make("light", null, spawn.x, spawn.y + 20, spawn.z);
		Add<Light>(light);
		Add<LightFade>(light);
		GameObject spinner = Make("spinner_sound", null, spawn.x + 20, spawn.y, spawn.z);
		Sound(spinner, null).loop = true;
		audioSpinnerSetup spinSetup = Add<audioSpinnerSetup>(spinner);
		spinSetup.spinner = Clip("spinner", 2); spinSetup.silence = Clip("silence", 2);
		Add<audio_sfx_checker>(spinner);

		// Bonuses of each kind in a line ahead of the spawn point.
		string[] bonuses = { "bonus_100p", "bonus_500p", "bonus_5000p", "bonus_nitro", "bonus_teleport", "bonus_mirror", "bonus_jump" };
		for (int i = 0; i < bonuses.Length; i++)
			Box(Make(bonuses[i], null, spawn.x, spawn.y, spawn.z + 8 + 6 * i), new Vector3(3, 3, 1), true);
		GameObject wall = Make("bump_wall", null, spawn.x + 12, spawn.y, spawn.z + 10);
		// A solid wall 10 long along z, centred 12 to the right and 10 ahead, so it spans 5 to 15
		// ahead of the spawn.
		Box(wall, new Vector3(1, 3, 10));
		Sound(wall, Clip("bump", 0.3f));
		Add<Bump>(wall);

		// Platforms sit 25 to the left. Platforms has no case for levels 4 and 7; those levels get
		// their own parts 25 to the right and 60 ahead instead.
		Platforms(level, spawn + new Vector3(-25, 0, 0));
		if (level == 4) Level4Parts(spawn + new Vector3(25, 0, 60));
		if (level == 7) Level7Parts(spawn + new Vector3(25, 0, 60));
	}

	static GameObject CarPrefab(string name, bool middleWheel)
	{
		return Host.Prefab(() =>
		{
			Car car = Vehicle<Car>(name);
			car.rearWheelDrive = true;
			// Wheels sit 0.8 to each side and 1.1 forward or back of the root, at the root's
			// height.
			car.wheelFL = CarWheel<Wheel>(car, "wheelFL", -0.8f, 1.1f);
			car.wheelFR = CarWheel<Wheel>(car, "wheelFR", 0.8f, 1.1f);
			car.wheelBL = CarWheel<Wheel>(car, "wheelBL", -0.8f, -1.1f);
			car.wheelBR = CarWheel<Wheel>(car, "wheelBR", 0.8f, -1.1f);
			if (middleWheel)
			{
				// The middle wheel is on the left side at x = -0.8, halfway along, and matches
				// wheelBL, the back wheel on that side.
				GameObject middle = Make("wheelMiddle", car.transform, -0.8f, 0, 0);
				Make("Graphic", middle.transform);
				Add<Wheel_Truck_Middle>(middle).wheel_to_match = car.wheelBL;
			}
			// Each four-wheeled car gets RestartWhenStuck; the trike does not.
			Add<RestartWhenStuck>(car.gameObject);
			return car.gameObject;
		});
	}

	static GameObject TrikePrefab()
	{
		return Host.Prefab(() =>
		{
			CarTrike car = Vehicle<CarTrike>("TRIKE");
			car.frontWheelDrive = true;
			// Between the front pair and the back wheel, so the three springs hold it level.
			car.centerOfMass = new Vector3(0, 0, 0.37f);
			car.wheelFL = CarWheel<WheelTrike>(car, "wheelFL", -0.8f, 1.1f);
			car.wheelFR = CarWheel<WheelTrike>(car, "wheelFR", 0.8f, 1.1f);
			// The single back wheel is on the centreline, 1.1 behind the root.
			car.wheelM = CarWheel<WheelTrike>(car, "wheelM", 0, -1.1f);
			return car.gameObject;
		});
	}

	// What Car and CarTrike share: the body, its mirror, camera, sounds and particles, and the handling values.
	static T Vehicle<T>(string name) where T : MonoBehaviour
	{
		GameObject root = Make(name);
		Add<Rigidbody>(root).mass = 10;
		// The body stands clear of the ground while the wheels carry the car, also leaning in a hard turn; it meets the
		// ground on a hard landing, a roll or a wall.
		Box(root, new Vector3(1.6f, 0.5f, 3)).center = new Vector3(0, 0.1f, 0);
		T car = Add<T>(root);
		Transform t = root.transform;
		Add<Renderer>(Make("Mirror", t, 0, 1, 0.5f));
		AudioSource engine = Sound(Make("audio_engine", t), Clip("engine", 1));
		engine.loop = true;
		// Fields are set by name because T is only known as a MonoBehaviour, so each name must be
		// a public field of both Car and CarTrike. The f suffixes matter, since SetValue will not
		// store a boxed double into a float field and throws.
		Set(car, ("frontWheelSteering", true), ("minSteeringAngle", 10f), ("maxSteeringAngle", 45f), ("highSpeed", 30f),
			("motorMass", 1f), ("motorDrag", 0.5f), ("maxAcceleration", 20f), ("maxMotorSpeed", 30f), ("minTorque", 30f), ("maxTorque", 90f),
			("camPOV", Add<Camera>(Make("POV", t, 0, 0.8f, 0.3f))),
			("exhaust_l", Add<ParticleEmitter>(Make("exhaust_l", t, -0.4f, 0, -1.5f))),
			("exhaust_r", Add<ParticleEmitter>(Make("exhaust_r", t, 0.4f, 0, -1.5f))),
			("audio_engine", engine.transform),
			("audio_spinout", Sound(Make("audio_spinout", t), Clip("spinout", 1.5f)).transform),
			("audio_hangtime", Sound(Make("audio_hangtime", t), null).transform),
			("audio_brakes", Sound(Make("audio_brakes", t), Clip("skid", 1)).transform),
			("bump", Sound(Make("audio_bump", t), Clip("bump", 0.3f)).transform),
			("audioBonus", Sound(Make("audio_bonus", t), Clip("bonus", 0.5f)).transform),
			("hangTime", Clip("hangtime", 1.5f)), ("hangTimeA", Clip("hangtime_awesome", 2)), ("hangTimeI", Clip("hangtime_insane", 2.5f)));
		// The particle prefabs that a bonus copies into the scene.
		foreach (string particles in new[] { "teleport_particle", "pink_particles", "green_particles", "yellow_particles", "blue_particles", "red_particles" })
			Set(car, (particles, Add<ParticleEmitter>(Make(particles))));
		return car;
	}

	// Sets inspector values by their field names.
	static void Set(object script, params (string, object)[] values)
	{
		// If the script lacks a field of this name, GetField returns null and the SetValue call
		// then throws a NullReferenceException.
		foreach ((string field, object value) in values) script.GetType().GetField(field).SetValue(script, value);
	}

	static Transform CarWheel<T>(Component car, string name, float x, float z) where T : MonoBehaviour
	{
		GameObject wheel = Make(name, car.transform, x, 0, z);
		Make("Graphic", wheel.transform);
		Box(wheel, new Vector3(0.3f, 0.3f, 0.3f));
		WheelCollider wc = Add<WheelCollider>(wheel);
		// The collider's radius and suspension match the script's wheelRadius 0.4 and
		// suspensionRange 0.3.
		wc.radius = 0.4f; wc.suspensionDistance = 0.3f;
		Add<WheelAI>(wheel);
		Set(Add<T>(wheel), ("wheelRadius", 0.4f), ("suspensionRange", 0.3f), ("suspensionForce", 100f), ("suspensionDamp", 20f),
			("sidewaysFriction", 5f), ("sidewaysDamp", 2f), ("sidewaysSlipVelocity", 10f), ("sidewaysSlipForce", 100f),
			("sidewaysSlipFriction", 5f), ("sidewaysStiffnessFactor", 0.5f), ("forwardFriction", 5f), ("forwardSlipVelocity", 10f),
			("forwardSlipForce", 100f), ("forwardSlipFriction", 5f), ("forwardStiffnessFactor", 0.5f), ("frictionSmoothing", 0.2f));
		return wheel.transform;
	}

	// ---- moving platforms, spread over the levels ----
	static void Platforms(int level, Vector3 at)
	{
		// Each platform stands in a holder, so that its local moves are about its own spot.
		Func<string, float, GameObject> platform = (name, dz) =>
		{
			// The holder sits at the given spot plus dz along z, and the platform at its holder's
			// origin.
			GameObject go = Make(name, Make(name + "_holder", null, at.x, at.y, at.z + dz).transform);
			Box(go, new Vector3(4, 0.5f, 4));
			return go;
		};
		switch (level)
		{
			case 1: Add<Platform_01>(platform("Platform_01", 0)); Add<Platform_02>(platform("Platform_02", 10)); Add<Platform_03>(platform("Platform_03", 20)); break;
			case 2: Add<Platform_04>(platform("Platform_04", 0)); Add<Platform_05>(platform("Platform_05", 10)); break;
			case 3:
				GameObject p6 = platform("Platform_06", 0), p8 = platform("Platform_08", 20);
				// Path starts at the platform's world position, which is its holder's: three nodes
				// 3 apart in x, the middle one 2 higher.
				Add<Platform_06>(p6).path1 = Path(p6.transform.position, 3);
				Add<Platform_07>(platform("Platform_07", 10));
				Add<Platform_08>(p8).path1 = Path(p8.transform.position, 4);
				break;
			case 5:
				Add<Platform_09_1>(platform("Platform_09_1", 0));
				GameObject p92 = platform("Platform_09_2", 10);
				// Platform_09_2 alone also gets a kinematic Rigidbody.
				Add<Rigidbody>(p92).isKinematic = true;
				Add<Platform_09_2>(p92);
				GameObject holder = Make("Platform_09_3_holder", null, at.x, at.y, at.z + 20);
				// Platform_09_3 is placed by hand, 5 to the right of and 10 above its holder, not
				// at its origin.
				GameObject p93 = Make("Platform_09_3", holder.transform, 5, 10, 0);
				Box(p93, new Vector3(4, 0.5f, 4));
				Add<Platform_09_3>(p93);
				break;
			case 6:
				Add<Platform_10>(platform("Platform_10", 0));
				foreach (string spin in new[] { "Platform_Spin_Long", "Platform_Spin_Short" })
				{
					GameObject go = platform(spin, spin.EndsWith("Long") ? 10 : 20);
					// The spin clip is given by name only.
					Add<Animation>(go).clip = "spin";
					if (spin.EndsWith("Long")) Add<Platform_Spin_Long>(go); else Add<Platform_Spin_Short>(go);
				}
				break;
		}
	}

	static Transform[] Path(Vector3 start, int nodes)
	{
		Transform[] path = new Transform[nodes];
		// Node i is 3i to the right, and odd nodes are 2 higher: Path(p, 4) gives heights 0, 2, 0,
		// 2.
		for (int i = 0; i < nodes; i++) path[i] = Make("path_node" + i, null, start.x + 3 * i, start.y + (i % 2) * 2, start.z).transform;
		return path;
	}

	// ---- level 4: paddles, puncher, ball return ----
	static void Level4Parts(Vector3 at)
	{
		GameObject table = Make("pinball_table", null, at.x, at.y, at.z);
		Animation tableAnimation = Add<Animation>(table);
		tableAnimation.clip = "paddles";
		// The paddle trigger is at the table's origin and the solid paddle 6 ahead of it; the
		// puncher trigger is 8 to the right.
		GameObject paddles = Make("paddle_trigger", table.transform, 0, 0, 0);
		Box(paddles, new Vector3(6, 3, 2), true);
		Level4_Paddles padd = Add<Level4_Paddles>(paddles);
		GameObject paddle = Make("paddle", table.transform, 0, 0, 6);
		Box(paddle, new Vector3(6, 3, 1));
		Add<Level4_Collider>(paddle).padd = padd;
		GameObject puncher = Make("puncher", table.transform, 8, 0, 0);
		Box(puncher, new Vector3(2, 3, 2), true);
		Add<Level4_Punch>(puncher);
		GameObject ballReturn = Make("ball_return", null, at.x - 8, at.y, at.z);
		Box(ballReturn, new Vector3(3, 3, 3), true);
		Add<BallReturn>(ballReturn);
		// The pinball starts 10 above the ball-return trigger with a non-kinematic Rigidbody, so
		// it falls through that trigger onto the level ground. The ground covers this spot, 17 to
		// the right of and 60 ahead of the spawn.
		GameObject ball = Make("Pinball", null, at.x - 8, at.y + 10, at.z);
		Box(ball, new Vector3(0.5f, 0.5f, 0.5f));
		Add<Rigidbody>(ball);
	}

	// ---- level 7: lever and gate ----
	static void Level7Parts(Vector3 at)
	{
		GameObject lever = Make("lever_trigger", null, at.x, at.y, at.z);
		Box(lever, new Vector3(3, 3, 3), true);
		Add<AudioSource>(lever);
		Level7_Lever script = Add<Level7_Lever>(lever);
		script.leverSound = Clip("lever", 0.5f);
		script.gateSound = Clip("gate", 1);
		script.gate = Make("gate", null, at.x, 0, at.z + 10);
		Box(script.gate, new Vector3(6, 4, 1));
		// The gate's animation lists one clip, gate_Open, with length 2.
		Add<Animation>(script.gate).clips["gate_Open"] = 2;
		script.leverGO = Make("lever", lever.transform);
		Add<Animation>(script.leverGO);
		GameObject ignore = Make("lever_ignore", lever.transform);
		// Box returns the collider, which becomes script.ignore; the kinematic Rigidbody keeps
		// physics from moving its object.
		script.ignore = Box(ignore, new Vector3(1, 1, 1));
		Add<Rigidbody>(ignore).isKinematic = true;
	}
}
