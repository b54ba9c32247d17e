/*
 * Exercises single level props and HUD parts by loading a level scene directly and working them
 * with a bare box body, held or pressed keys and stepped frames. Put and Away move that body onto
 * a trigger and back out again, so each Put counts as a new contact. Out captures console output
 * for the checks on logged wheel hits and opened links. Each test then reads scene objects by path
 * and compares played animations, velocities, sounds and GUI state against fixed expected values.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelPartsTests : GameTest
{
	/// <summary>
	/// Boots first so the GameManager and its statics exist, then swaps in the numbered level and
	/// runs one frame so its scripts start; returns the level's car.
	/// </summary>
	static GameObject Level(int n) { Boot(); Host.Start("_Level" + n); Host.Step(); return Get("Car"); }
	/// <summary>
	/// Kinematic, so the body stays where a test puts it instead of falling, while its collider
	/// still sets off triggers.
	/// </summary>
	static Rigidbody Body()
	{
		GameObject go = new GameObject("Ball");
		go.AddComponent<BoxCollider>();
		Rigidbody r = go.AddComponent<Rigidbody>();
		r.isKinematic = true;
		return r;
	}
	/// <summary>
	/// Velocity is cleared before the move, so a value set by an earlier contact cannot pass for
	/// the new one; the step lets the contact be handled.
	/// </summary>
	static void Put(Rigidbody b, GameObject at) { b.velocity = Vector3.zero; b.transform.position = at.transform.position; Host.Step(); }
	/// <summary>
	/// Moves the body far below the level so it leaves the trigger it was on and the next Put
	/// counts as a fresh entry.
	/// </summary>
	static void Away(Rigidbody b) { b.transform.position = new Vector3(0, -500, 0); Host.Step(); }
	static void Near(Vector3 e, Vector3 a) { Assert.True((e - a).magnitude < 1e-3f, e + " != " + a); }
	/// <summary>
	/// Swaps Console.Out for a StringWriter while the action runs and restores it in finally even
	/// if the action throws, then returns all that was written.
	/// </summary>
	static string Out(Action a)
	{
		TextWriter o = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(o); }
		return w.ToString();
	}

	[Fact]
	public void Level4_paddles_send_back_once_puncher_pushes_and_ball_returns()
	{
		Level(4);
		Rigidbody b = Body();
		Animation table = Get("pinball_table").animation;
		Put(b, Get("paddle_trigger"));
		Assert.Equal(new[] { "paddles" }, table.played);
		// The first paddle hit sends the body back at (0, 10, -20); after leaving and touching
		// again the velocity stays zero, so the paddle fires only once.
		Put(b, Get("paddle"));
		Near(new Vector3(0, 10, -20), b.velocity);
		Away(b); Put(b, Get("paddle"));
		Assert.Equal(Vector3.zero, b.velocity);

		GameObject punch = Get("puncher");
		// The puncher must be at its starting position before the body reaches it.
		Near(new Vector3(-26.43706f, -6.104779f, 52.62513f), punch.transform.position);
		Away(b); Put(b, punch);
		// The puncher drives the body at -50 along z and plays a second table animation.
		Assert.Equal(-50, b.velocity.z);
		Assert.Equal(2, table.played.Count);
		float z = punch.transform.localPosition.z;
		// move_puncher shifts the puncher's local z back by the amount given: 2f takes it from z
		// to z - 2.
		punch.SendMessage("move_puncher", 2f);
		Assert.Equal(z - 2, punch.transform.localPosition.z, 4);

		// The ball return snaps the body onto itself, and the Pinball object then reaches a fixed
		// point within 3 s.
		Away(b); Put(b, Get("ball_return"));
		Near(Get("ball_return").transform.position, b.transform.position);
		RunUntil(() => Get("Pinball").transform.position == new Vector3(-26.3213f, -6.224166f, 43.32477f), 3);
	}

	[Fact]
	public void Level7_lever_opens_gate_once_then_closes_it_and_ignore_never_triggers()
	{
		Level(7);
		// Option 2 means music without effects (see the sound option test), so the first lever
		// pull must stay silent.
		GameManager.opt_sound = 2;
		Animation lever = Get("lever").animation, gate = Get("gate").animation;
		AudioSource sound = Get("lever_trigger").audio;
		// A second with nothing on the trigger shows that the lever does not move by itself.
		Host.Run(1);
		Assert.Empty(lever.played);
		Rigidbody b = Body();
		Put(b, Get("lever_trigger"));
		Assert.Equal(new[] { "Lever_Down" }, lever.played);
		Assert.False(sound.isPlaying);
		// Further touches while the lever is down, before and after the gate opens, play no second
		// lever animation.
		Away(b); Put(b, Get("lever_trigger"));
		Assert.Single(lever.played);
		RunUntil(() => gate.played.Contains("gate_Open"), 3);
		Away(b); Put(b, Get("lever_trigger"));
		Assert.Single(lever.played);
		// After 0.3 s away with effects on (option 3), the next touch raises the lever, plays its
		// sound and later closes the gate.
		Away(b); Host.Run(0.3f);
		GameManager.opt_sound = 3;
		Put(b, Get("lever_trigger"));
		Assert.Equal(new[] { "Lever_Down", "Lever_Up" }, lever.played);
		Assert.True(sound.isPlaying);
		RunUntil(() => gate.played.Contains("gate_Close"), 3);
	}

	[Fact]
	public void Bump_sounds_on_each_hit_WheelAI_logs_wheel_hits_CamCollider_raises_colliding()
	{
		GameObject car = Level(1), cam = Get("Main Camera"), wall = Get("bump_wall");
		Seen seen = cam.AddComponent<Seen>();
		Host.Run(0.2f);
		Assert.False(seen.colliding);
		// Moving the camera into the wall sets the colliding flag and starts the wall's bump
		// sound, which has ended within 0.4 s.
		cam.transform.position = wall.transform.position;
		Host.Step();
		Assert.True(seen.colliding);
		Assert.True(wall.audio.isPlaying);
		Host.Run(0.4f);
		Assert.False(wall.audio.isPlaying);
		// With the car 0.8 to the side of the wall, a wheel hits it: the bump sounds again, a line
		// naming the wall is logged, and the car is pushed out to at least 1.3 along x.
		string log = Out(() => { car.transform.position = wall.transform.position + new Vector3(0.8f, 0, 0); Host.Step(); });
		Assert.True(wall.audio.isPlaying);
		Assert.Contains("wheel hit: bump_wall", log);
		Assert.True(car.transform.position.x >= wall.transform.position.x + 1.3f);
	}

	[Fact]
	public void RestartWhenStuck_lifts_and_levels_a_car_off_the_ground_past_the_limit()
	{
		GameObject car = Level(1);
		// Kinematic and lifted 50 off the ground so the car hangs in the air, tilted and with
		// velocities set, as a stuck car would.
		car.rigidbody.isKinematic = true;
		Vector3 p = car.transform.position + new Vector3(0, 50, 0);
		car.transform.position = p;
		car.transform.rotation = Quaternion.Euler(0, 30, 20);
		car.rigidbody.velocity = car.rigidbody.angularVelocity = Vector3.one;
		// Nothing moves for 5.9 s; within 0.3 s more (by 6.2 s) the car is lifted 3, levelled and
		// its velocities cleared.
		Host.Run(5.9f);
		Near(p, car.transform.position);
		RunUntil(() => car.transform.position != p, 0.3f);
		Near(p + new Vector3(0, 3, 0), car.transform.position);
		Assert.Equal(Quaternion.identity, car.transform.rotation);
		Assert.Equal(Vector3.zero, car.rigidbody.velocity);
		Assert.Equal(Vector3.zero, car.rigidbody.angularVelocity);
		// Once a start position is assigned, the next restart puts the car there instead, again
		// within 6.2 s.
		GameObject start = new GameObject("start");
		car.GetComponent<RestartWhenStuck>().startPosition = start.transform;
		RunUntil(() => car.transform.position == start.transform.position, 6.2f);
	}

	[Fact]
	public void Truck_middle_wheel_graphic_follows_its_wheel()
	{
		Boot();
		// Choice 4 gives the car with a middle wheel; it is set before the level loads so the
		// level builds that car.
		GameManager.car_choice = 4;
		Host.Start("_Level1"); Host.Step();
		Transform wheel = Get("Car/wheelBL").transform, g = Get("Car/wheelMiddle/Graphic").transform;
		// The middle graphic keeps the back-left wheel's x and y and sits 0.05 ahead in z (-1.3
		// becomes -1.25) while copying its world rotation.
		wheel.localPosition = new Vector3(-0.8f, 0.1f, -1.3f);
		wheel.localRotation = Quaternion.Euler(40, 0, 0);
		Host.Step();
		Near(new Vector3(-0.8f, 0.1f, -1.25f), g.localPosition);
		Assert.Equal(wheel.rotation, g.rotation);
	}

	[Fact]
	public void Fps_shows_by_option_counts_frames_and_f_toggles()
	{
		// The counter appears only when the saved option is 1.
		PlayerPrefs.SetInt("opt_fps", 1);
		Level(1);
		RunUntil(() => Text("fps") != "", 0.6f);
		// At the default 0.02 s frame time one second holds 1 / 0.02 = 50 frames, the value shown.
		Assert.Equal("50", Text("fps"));
		Host.Press("f"); Host.Step();
		Assert.False(Get("fps").guiText.enabled);
		Host.Press("f"); Host.Step();
		Assert.True(Get("fps").guiText.enabled);
		// With the option at 0 a reloaded level has no fps object at all.
		GameManager.opt_fps = 0;
		Host.Start("_Level1"); Host.Step();
		Assert.Null(Get("fps"));
	}

	[Fact]
	public void Nitro_gauge_shows_with_nitro_burns_while_held_and_refills()
	{
		Level(1);
		GUITexture g = Get("nitro").guiTexture;
		Assert.False(g.enabled);
		// The gauge stays hidden until nitro is enabled; nitroTime starts at 50 here.
		GameManager.nitroEnabled = true;
		GameManager.nitroTime = 50;
		Host.Hold("nitro");
		// One held second burns nitroTime from 50 to 30 (20 per second) at boost 2.5, and the
		// gauge frame follows it to about 30.
		Host.Run(1);
		Assert.True(g.enabled);
		Assert.Equal(2.5f, GameManager.nitro);
		Assert.Equal(30, GameManager.nitroTime, 2);
		Assert.InRange(((GaugeTexture)g.texture).frame, 29, 30);
		Host.Release("nitro");
		// One released second drops the boost to 1 and refills 2, from 30 to 32.
		Host.Run(1);
		Assert.Equal(1f, GameManager.nitro);
		Assert.Equal(32, GameManager.nitroTime, 2);
	}

	[Fact]
	public void Speedo_shows_unsigned_speed_capped_at_100_and_bar_at_half()
	{
		GameObject car = Level(1);
		car.rigidbody.isKinematic = true;
		GUITexture g = Get("speedometer").guiTexture;
		// Speed is m/s times 2.237 in mph, unsigned: -20 gives 44.7, shown as 044 with bar frame
		// 44 / 2 = 22; 60 gives 134, capped at 100 with frame 50.
		foreach (var (v, text, frame) in new[] { (-20f, "044", 22), (60f, "100", 50), (0f, "000", 0) })
		{
			car.rigidbody.velocity = new Vector3(0, 0, v);
			Host.Step();
			Assert.Equal(text, Text("speedotxt"));
			Assert.Equal(frame, ((GaugeTexture)g.texture).frame);
		}
	}

	[Fact]
	public void LightFade_fades_from_2_to_0_over_two_seconds()
	{
		Level(1);
		Light light = Get("light").light;
		// The light's colour channels fall from 2 at the start to about 1 after one second and to
		// 0 after two.
		Assert.Equal(2f, light.color.r);
		Host.Run(1);
		Assert.InRange(light.color.g, 0.95f, 1.05f);
		Host.Run(1.1f);
		Assert.Equal(0f, light.color.b);
	}

	[Fact]
	public void Spinner_sound_is_chosen_and_started_by_the_sound_option()
	{
		// Option 2 gives no effects, so the spinner gets the silence clip and does not play;
		// option 3 gives the spinner clip, playing.
		PlayerPrefs.SetInt("opt_sound", 2);
		Level(1);
		AudioSource a = Get("spinner_sound").audio;
		Assert.Equal("silence", a.clip.name);
		Assert.False(a.isPlaying);
		GameManager.opt_sound = 3;
		Host.Start("_Level1"); Host.Step();
		a = Get("spinner_sound").audio;
		Assert.Equal("spinner", a.clip.name);
		Assert.True(a.isPlaying);
		// A sound started before the level's first frame keeps playing with effects on but is
		// stopped with them off.
		Host.Start("_Level1");
		Get("spinner_sound").audio.Play();
		Host.Step();
		Assert.True(Get("spinner_sound").audio.isPlaying);
		GameManager.opt_sound = 2;
		Host.Start("_Level1");
		Get("spinner_sound").audio.Play();
		Host.Step();
		Assert.False(Get("spinner_sound").audio.isPlaying);
	}

	[Fact]
	public void Title_text_blinks_at_its_anchor_and_logo_keeps_its_aspect()
	{
		Boot();
		Host.Step();
		// The demo lights swap on and off within half a second.
		Renderer on = Get("demo_light_on").renderer, off = Get("demo_light_off").renderer;
		bool was = on.enabled;
		Host.Run(0.5f);
		Assert.True(on.enabled != was && off.enabled == was);
		Click("continue");
		Host.Step();
		// Press start sits at x 0.5 and blinks every half second, hidden first; the logo is scaled
		// to 0.75 in x.
		GUIText t = Get("press_start").guiText;
		Assert.Equal(0.5f, t.transform.position.x, 4);
		Assert.False(t.enabled);
		Host.Run(0.5f);
		Assert.True(t.enabled);
		Host.Run(0.5f);
		Assert.False(t.enabled);
		Assert.Equal(0.75f, Get("logo").transform.localScale.x, 4);
	}

	[Fact]
	public void Website_links_open_their_addresses()
	{
		ToTitle();
		// Each of the three buttons writes an OpenURL line, caught by Out, for the site address
		// plus its own suffix.
		string log = Out(() => { Click("website"); Click("login"); Click("privacy"); });
		foreach (string a in new[] { "", "login.aspx", "privacy.aspx" })
			Assert.Contains("OpenURL: http://games.example/" + a + Environment.NewLine, log);
	}
}

// Reads GameManager.colliding between the physics step and SmoothFollow's LateUpdate, which clears it.
class Seen : MonoBehaviour
{
	/// <summary>
	/// Latched: Update only ORs the flag in, so once true it stays true.
	/// </summary>
	public bool colliding;
	void Update() { colliding |= GameManager.colliding; }
}
