/*
 * Plays whole runs from the title with held and pressed inputs stepped frame by frame, checking
 * the countdown, the two clocks, pause, cameras, speedometer, power-ups, car physics and the
 * summary shown on the title. StartRun and RunUntil from GameTest bring each test to a running
 * level, and Jump measures the highest rise in 100 frames after a jump press. Music reads the
 * music source's volume, which drops to 0.22 while the time-up or hang-time clip plays and is back
 * at 0.65 after the hang-time clip ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	static float Music { get { return GameManager.instance.audioclip.audio.volume; } }

	[Fact]
	public void Timed_run_counts_down_runs_the_clock_out_and_sums_up_on_the_title()
	{
		ToTitle();
		Click("menu_timed_60");
		List<string> seen = new List<string>();
		// Each distinct countdown text is recorded once, in order, until control is enabled.
		while (!GameManager.can_start)
		{
			Host.Step();
			string t = Text("HUD/countdown");
			if (t != "" && !seen.Contains(t)) seen.Add(t);
		}
		Assert.Equal(new[] { "Start in 3", "Start in 2", "Start in 1", "GO!" }, seen);
		Host.Hold("Vertical");
		// Drives to the first 100 bonus, then brakes so the car stops before the clock runs out.
		RunUntil(() => GameManager.bonScore == 100, 3);
		Host.Release("Vertical");
		Host.Hold("brake");
		Host.Run(1);
		// The timed clock counts down from 60; the HUD shows it truncated to a whole number.
		Assert.InRange(GameManager.gameTimer, 55, 59);
		Assert.Equal("" + (int)GameManager.gameTimer, Text("HUD/timer"));
		RunUntil(() => GameManager.gameTimer == 0, 60);
		Assert.Equal("0", Text("HUD/timer"));
		// At zero control is taken away, the time-up beep plays and the music dips.
		Assert.False(GameManager.can_start);
		AudioSource beep = Get("gameTimer").audio;
		Assert.Equal("time_up", beep.clip.name);
		Assert.True(beep.isPlaying);
		Assert.Equal(0.22f, Music);
		// The level still holds after 2.9 s and the title loads within 0.2 s more, about 3 s after
		// time-up.
		Host.Run(2.9f);
		Assert.Equal("_Level1", Application.loadedLevelName);
		RunUntil(() => Application.loadedLevelName == "_Title", 0.2f);
		Host.Step();
		string summary = Text("score_manager/lastscore");
		Assert.Contains("Car: RAZOR", summary);
		Assert.Contains("Level: TRIXTER PARK", summary);
		Assert.Contains("Game Mode: TIMED 60", summary);
		Assert.Contains("Total Score: 00000600", summary);
	}

	[Fact]
	public void Crazy_clock_counts_up_stops_while_paused_and_escape_ends_the_run()
	{
		ToTitle();
		GameObject car = StartRun("menu_crazy");
		Host.Hold("Vertical");
		RunUntil(() => GameManager.bonScore == 100, 3);
		// In crazy mode the clock counts up from 0, so after reaching the first bonus it reads 1
		// to 3.
		Assert.InRange(GameManager.gameTimer, 1, 3);
		Assert.Equal("" + (int)GameManager.gameTimer, Text("HUD/timer"));
		// Pause sets timeScale to 0; over 2 s of frames neither the clock nor the car moves.
		Host.Press("p");
		Host.Step();
		Assert.True(GameManager.pausing);
		Assert.Equal(0f, Time.timeScale);
		float clock = GameManager.gameTimer;
		Vector3 at = car.transform.position;
		Host.Run(2);
		Assert.Equal(clock, GameManager.gameTimer);
		Assert.Equal(at, car.transform.position);
		Host.Press("p");
		Host.Step();
		Assert.False(GameManager.pausing);
		Assert.Equal(1f, Time.timeScale);
		Host.Step();
		Assert.True(GameManager.gameTimer > clock);
		// Escape ends the run at once and the title loads within 3.1 s.
		Host.Press("escape");
		Host.Step();
		Assert.False(GameManager.can_start);
		RunUntil(() => Application.loadedLevelName == "_Title", 3.1f);
		Host.Step();
		Assert.Contains("Game Mode: CRAZY", Text("score_manager/lastscore"));
		// The car drives on through the 500 and 5000 bonuses until the run ends.
		Assert.Contains("Total Score: 00005600", Text("score_manager/lastscore"));
	}

	[Fact]
	public void C_cycles_the_cameras_and_r_toggles_the_rear_mirror()
	{
		ToTitle();
		StartRun();
		Camera main = Get("Main Camera").camera, top = Get("Top Camera").camera, pov = Get("Car/POV").camera;
		GameObject mirror = Get("Car/Mirror");
		// Each c press enables exactly one camera, in the order top, POV, main; r toggles the
		// mirror object.
		foreach (Camera on in new[] { top, pov, main })
		{
			Host.Press("c");
			Host.Step();
			Assert.Equal(new[] { on == main, on == top, on == pov }, new[] { main.enabled, top.enabled, pov.enabled });
		}
		Host.Press("r");
		Host.Step();
		Assert.False(mirror.active);
		Host.Press("r");
		Host.Step();
		Assert.True(mirror.active);
	}

	[Fact]
	public void Speedometer_shows_the_cars_speed_in_mph_unsigned()
	{
		ToTitle();
		GameObject car = StartRun();
		GameObject speedo = Get("HUD/speedometer");
		Host.Hold("Vertical");
		Host.Run(2);
		// Forward m/s times 2.237 is the mph value, shown truncated to three digits with bar frame
		// mph / 2.
		float mph = car.rigidbody.velocity.z * 2.237f;
		Assert.True(mph > 10);
		Assert.Equal(mph, GameManager.speedoRPM, 1);
		Assert.Equal(((int)mph).ToString("000"), Text("HUD/speedometer/speedotxt"));
		Assert.Equal((int)mph / 2, ((GaugeTexture)speedo.guiTexture.texture).frame);
		// Reversing makes speedoRPM negative (below -3 m/s is under -6.7 mph), while the text
		// shows its magnitude.
		Host.Hold("Vertical", -1);
		RunUntil(() => car.rigidbody.velocity.z < -3, 10);
		Assert.True(GameManager.speedoRPM < -6);
		Assert.Equal(((int)-GameManager.speedoRPM).ToString("000"), Text("HUD/speedometer/speedotxt"));
	}

	[Fact]
	public void Trike_chosen_on_the_title_races_and_uses_its_power_ups()
	{
		ToTitle();
		// From car 1 one left wraps to car 5, the trike.
		Click("env_right");
		Click("car_left");
		GameObject car = StartRun();
		Assert.NotNull(car.GetComponent<CarTrike>());
		// Height of a plain jump before any power-up, for comparison at the end.
		float normal = Jump(car);
		GameObject gauge = Get("HUD/nitro");
		Assert.False(gauge.guiTexture.enabled);
		Host.Hold("Vertical");
		RunUntil(() => GameManager.nitroEnabled, 5);
		// The gauge is enabled one frame after nitro becomes available; holding nitro sets the
		// boost to 2.5 and starts burning nitroTime.
		Host.Step();
		Assert.True(gauge.guiTexture.enabled);
		Host.Hold("nitro");
		Host.Step();
		Assert.Equal(2.5f, GameManager.nitro);
		Assert.True(GameManager.nitroTime < 50);
		Host.Release("nitro");
		RunUntil(() => GameManager.superjumpEnabled, 5);
		Host.Release("Vertical");
		Assert.True(GameManager.teleportEnabled && GameManager.mirrorEnabled);
		Host.Hold("brake");
		Host.Run(2);
		float heading = car.transform.eulerAngles.y;
		// Mirror turns the car round: heading plus 180, wrapped into 0 to 360.
		Host.Press("mirror");
		Host.Step();
		Assert.Equal(Mathf.Repeat(heading + 180, 360), car.transform.eulerAngles.y, 1);
		Host.Press("teleport");
		// Two frames at 0.02 s; the car is at the spawn point's z, facing 261.0852, the camera 1.4
		// above and 3.5 behind in z, and one of three teleports is used.
		Host.Run(0.04f);
		Vector3 spawn = (Vector3)Get("gameTimer").GetComponent<gameTimer>().return_spawn_point();
		Assert.Equal(spawn.z, car.transform.position.z, 1);
		Assert.Equal(261.0852f, car.transform.eulerAngles.y, 1);
		Vector3 cam = Get("Main Camera").transform.position;
		Assert.Equal(car.transform.position.y + 1.4f, cam.y, 1);
		Assert.Equal(car.transform.position.z - 3.5f, cam.z, 0);
		Assert.Equal(2, GameManager.teleports);
		Host.Run(1.5f);
		// With the super jump the rise is more than double the plain one.
		Assert.True(normal > 0.5f && Jump(car) > 2 * normal);
	}

	[Fact]
	public void Bodies_stop_at_the_ground_a_super_jump_lands_and_a_car_on_its_roof_rests_until_reset()
	{
		ToTitle();
		Click("car_left");
		GameObject car = StartRun("menu_crazy");
		Host.Hold("Vertical");
		RunUntil(() => GameManager.superjumpEnabled, 8);
		Host.Release("Vertical");
		Host.Hold("brake");
		Host.Run(2);
		Host.Release("brake");
		float rest = car.transform.position.y;
		// A super jump rises more than 5 yet lands back at rest height within 3 s without an
		// insane hang time.
		Assert.True(Jump(car) > 5);
		Host.Run(3);
		Assert.Equal(rest, car.transform.position.y, 1);
		Assert.Equal(0, GameManager.hangTimeI);
		// Flipped onto its roof with spin and speed, the car must come to rest within 2 s near its
		// rest height, then stand upright after reset.
		car.transform.rotation = Quaternion.Euler(0, 0, 180);
		car.transform.position += Vector3.up;
		car.rigidbody.angularVelocity = new Vector3(0, 0, 3);
		car.rigidbody.velocity = new Vector3(0, 0, 7);
		Host.Run(2);
		Assert.True(car.rigidbody.angularVelocity.magnitude < 0.01f && car.rigidbody.velocity.magnitude < 0.01f);
		Assert.InRange(car.transform.position.y, rest - 0.5f, rest + 1);
		Host.Press("reset");
		Host.Run(1);
		Assert.Equal(0, car.transform.eulerAngles.z, 1);
		Assert.Equal(rest, car.transform.position.y, 1);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Wheels_carry_the_car_and_the_trike_so_each_turns_upright_and_brakes_to_a_stop(bool trike)
	{
		ToTitle();
		if (trike) Click("car_left");
		GameObject car = StartRun("menu_crazy");
		float[] height = new float[3];
		// The rest height matches within 0.01 at 0.02, 0.04 and 0.01 s frames, so the suspension
		// does not depend on frame time.
		for (int i = 0; i < 3; i++) { Host.FrameTime = new[] { 0.02f, 0.04f, 0.01f }[i]; Host.Run(1); height[i] = car.transform.position.y; }
		Host.FrameTime = 0.02f;
		Assert.Equal(height[0], height[1], 2);
		Assert.Equal(height[0], height[2], 2);
		Host.Hold("Vertical");
		RunUntil(() => car.rigidbody.velocity.magnitude > 10, 5);
		Host.Release("Vertical");
		float heading = car.transform.eulerAngles.y, roll = 0;
		Host.Hold("Horizontal");
		// 100 frames is 2 s at 0.02: steering must turn the heading more than 60 degrees while the
		// roll stays under 15.
		for (int i = 0; i < 100; i++) { Host.Step(); roll = Mathf.Max(roll, Mathf.Abs(Mathf.DeltaAngle(0, car.transform.eulerAngles.z))); }
		Host.Release("Horizontal");
		Assert.True(Mathf.DeltaAngle(heading, car.transform.eulerAngles.y) > 60 && roll < 15);
		Host.Hold("brake");
		Host.Run(2);
		Assert.True(car.rigidbody.velocity.magnitude < 0.1f);
		Host.Run(2);
		// Two seconds after stopping, the camera has swung round to within 5 degrees of the car's
		// heading.
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(car.transform.eulerAngles.y, Get("Main Camera").transform.eulerAngles.y)) < 5);
	}

	/// <summary>
	/// Presses jump and returns the highest rise over the next 100 frames, 2 s at the default frame
	/// time.
	/// </summary>
	static float Jump(GameObject car)
	{
		float from = car.transform.position.y, top = from;
		Host.Press("jump");
		for (int i = 0; i < 100; i++) { Host.Step(); top = Mathf.Max(top, car.transform.position.y); }
		return top - from;
	}

	[Fact]
	public void Long_flight_scores_each_hang_time_once_and_dips_the_music()
	{
		ToTitle();
		GameObject car = StartRun();
		Host.Run(1);
		// Lifted 100 with gravity off so the car stays in the air well past every hang-time
		// threshold.
		car.transform.position += new Vector3(0, 100, 0);
		car.rigidbody.useGravity = false;
		AudioSource clip = Get("Car/audio_hangtime").audio;
		RunUntil(() => GameManager.hangTimeI == 1, 5);
		Assert.Equal("hangtime_insane", clip.clip.name);
		Assert.Equal(0.22f, Music);
		RunUntil(() => !clip.isPlaying, 3);
		Host.Run(2);
		Assert.Equal(0.65f, Music);
		// Each hang-time counter is 1: one long flight scores each level once, not once per frame.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { GameManager.hangTime, GameManager.hangTimeA, GameManager.hangTimeI });
	}

	[Fact]
	public void Fast_spin_after_touching_ground_is_one_super_spin_out()
	{
		ToTitle();
		GameObject car = StartRun();
		Host.Run(0.5f);
		GUIElement banner = Get("HUD/superspinout").guiElement;
		Assert.False(banner.enabled);
		// The spin is forced every frame for 50 frames (1 s), yet counts as a single super spin
		// out.
		for (int i = 0; i < 50; i++) { car.rigidbody.angularVelocity = new Vector3(0, 6, 0); Host.Step(); }
		Assert.Equal(1, GameManager.superSpin);
		Assert.True(banner.enabled);
		Assert.True(GameManager.rotScore > 100);
	}

	[Fact]
	public void Moving_platforms_move_and_platform_10_stays_finite()
	{
		Boot();
		// Started without a step; the platforms of _Level5 turn more than 10 degrees in one
		// second.
		Host.Start("_Level5");
		Host.Run(1);
		Assert.True(Get("Platform_09_1").transform.eulerAngles.y > 10);
		Assert.True(Get("Platform_09_3_holder/Platform_09_3").transform.eulerAngles.y > 10);
		Host.Start("_Level6");
		Host.Run(4);
		// After 4 s the platform's local x is still within 4 to 5.25.
		Assert.InRange(Get("Platform_10_holder/Platform_10").transform.localPosition.x, 4, 5.25f);
	}

	[Fact]
	public void Typing_goes_into_the_focused_box_only()
	{
		ToTitle();
		Click("name_box");
		Host.Type("Bobx");
		Host.Step();
		// A backspace removes the last letter, leaving Bob; the email box keeps its prompt text.
		Host.Type("\b");
		Host.Step();
		Assert.Equal("Bob", Text("name_box"));
		Assert.Equal("Click here to enter email", Text("email_box"));
		// Once focus moves to the email box, typing goes there only and the name stays.
		Click("email_box");
		Host.Type("a@b");
		Host.Step();
		Assert.Equal("a@b", Text("email_box"));
		Assert.Equal("Bob", Text("name_box"));
	}

	[Fact]
	public void Camera_collider_touching_something_puts_the_camera_back_behind_the_car()
	{
		ToTitle();
		GameObject car = StartRun();
		Transform cam = Get("Main Camera").transform;
		// The camera is moved 10 off on each axis and the wall placed onto it; one step later the
		// flag is already clear and the camera is back 1.4 above and 3.5 behind the car.
		cam.position = car.transform.position + new Vector3(10, 10, 10);
		Get("bump_wall").transform.position = cam.position;
		Host.Step();
		Assert.False(GameManager.colliding);
		Assert.Equal(car.transform.position.y + 1.4f, cam.position.y, 1);
		Assert.Equal(car.transform.position.z - 3.5f, cam.position.z, 0);
	}

	[Fact]
	public void Camera_trails_the_car_pans_and_passes_through_level_geometry()
	{
		ToTitle();
		GameObject car = StartRun();
		Transform cam = Get("Main Camera").transform;
		Host.Hold("Vertical");
		Host.Run(3);
		Vector3 behind = car.transform.position - cam.position;
		// After 3 s of driving the camera trails 3 to 6 behind in z and 1 to 2 above.
		Assert.InRange(behind.z, 3, 6);
		Assert.InRange(-behind.y, 1, 2);
		Host.Hold("camPAN");
		Host.Run(1);
		// Holding camPAN swings the camera more than 1 to the side.
		Assert.True(Mathf.Abs((car.transform.position - cam.position).x) > 1);
		// A small box halfway between camera and car turns the camera's collider into a trigger so
		// it passes through; once the box is gone it turns solid within 0.1 s.
		GameObject wall = new GameObject("Level1_wall");
		wall.transform.position = Vector3.Lerp(cam.position, car.transform.position, 0.5f);
		wall.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		Host.Step();
		Assert.True(cam.collider.isTrigger);
		UnityEngine.Object.Destroy(wall);
		Host.Run(0.1f);
		Assert.False(cam.collider.isTrigger);
	}
}
