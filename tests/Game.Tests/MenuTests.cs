/*
 * Drives the title and options screens by clicking their buttons and checks the GameManager
 * statics, GUI textures, saved prefs and music each choice changes. Most tests start from ToTitle,
 * and small helpers read back the shown texture name, the loaded scene, the one visible car model
 * and whether the music is playing. A few tests call GameManager methods directly to check how
 * option numbers map to steering values and to sound permissions.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static string Tex(string path) { return Get(path).guiTexture.texture.name; }
	static string Level() { return Application.loadedLevelName; }
	/// <summary>
	/// Assert.Single fails unless exactly one active object is named carGO-something, so this also
	/// checks that every other car is hidden.
	/// </summary>
	static string ShownCar() { return Assert.Single(Host.SceneObjects, o => o.name.StartsWith("carGO") && o.active).name; }
	static bool Music() { return GameManager.instance.audioclip.audio.isPlaying; }

	[Fact]
	public void Menu_buttons_open_options_instructions_title_and_start_a_timed_run_on_the_chosen_level()
	{
		ToTitle();
		Click("options"); Assert.Equal("_Options", Level());
		Click("back"); Assert.Equal("_Title", Level());
		Click("instructions"); Assert.Equal("_Instructions", Level());
		Click("back"); Assert.Equal("_Title", Level());
		// Stale scores and a used teleport count, so the test can see the run start reset them to
		// 0 and 3.
		GameManager.rotScore = 50; GameManager.bonScore = 600; GameManager.bon5000 = 2; GameManager.teleports = 0;
		// The environment picks the level: one step right opens _Level2.
		Click("env_right");
		Click("menu_timed_120");
		Assert.Equal("_Level2", Level());
		Assert.Equal("timed", GameManager.gameMode);
		Assert.Equal(120f, GameManager.gameTime);
		Assert.Equal(120f, GameManager.gameTimer);
		Assert.Equal(0, GameManager.rotScore + GameManager.bonScore + GameManager.bon5000);
		Assert.Equal(3, GameManager.teleports);
	}

	[Fact]
	public void Car_arrows_wrap_1_to_5_show_one_car_swap_its_material_and_save()
	{
		ToTitle();
		Click("env_right");
		// Clicked without a step so the switch is checked the moment it happens; the car takes the
		// environment 2 material.
		Host.Click(Get("car_right"));
		Assert.Equal("carGO2", ShownCar());
		Assert.Equal("cube_env2", Get("carGO2").renderer.material.name);
		Assert.Equal("car2", Tex("car_gui"));
		Host.Step();
		// From car 2, two lefts wrap past 1 to 5, and one right wraps back to 1, which is saved.
		Click("car_left"); Click("car_left");
		Assert.Equal(5, GameManager.car_choice);
		Assert.Equal("carGO5", ShownCar());
		Click("car_right");
		Assert.Equal("carGO1", ShownCar());
		Assert.Equal("car1", Tex("car_gui"));
		Assert.Equal(1, PlayerPrefs.GetInt("car_choice"));
	}

	[Fact]
	public void Env_arrows_wrap_1_to_7_set_textures_swap_active_cars_only_and_save()
	{
		ToTitle();
		// Left from environment 1 wraps to 7, changing both GUI textures and the active car's
		// material while the hidden car 2 keeps env1.
		Click("env_left");
		Assert.Equal(7, GameManager.env_choice);
		Assert.Equal("env7", Tex("env_gui"));
		Assert.Equal("back7", Tex("back_gui"));
		Assert.Equal("cube_env7", Get("carGO1").renderer.material.name);
		Assert.Equal("cube_env1", Get("env_left").GetComponent<change_env>().carGO2.renderer.material.name);
		Assert.Equal(7, PlayerPrefs.GetInt("env_choice"));
		Click("env_right");
		Assert.Equal(1, GameManager.env_choice);
		Assert.Equal("env1", Tex("env_gui"));
		Assert.Equal("back1", Tex("back_gui"));
		Assert.Equal(1, PlayerPrefs.GetInt("env_choice"));
	}

	[Fact]
	public void Gravity_row_wraps_moves_its_icon_and_is_read_back_by_a_new_game_manager()
	{
		ToTitle();
		Click("options");
		// Two lefts end on 4 and one right wraps to 1, so the row runs 1 to 4; option 4 gives
		// turnRestore 8.
		Click("opt_gravity/car_left"); Click("opt_gravity/car_left");
		Assert.Equal(4, GameManager.opt_gravity);
		Assert.Equal("opt_gravity_4", Tex("opt_gravity/icon"));
		Assert.Equal(8f, GameManager.turnRestore);
		Click("opt_gravity/car_right");
		Assert.Equal(1, GameManager.opt_gravity);
		Assert.Equal("opt_gravity_1", Tex("opt_gravity/icon"));
		Assert.Empty(Host.Errors);
		// a new start of the player: its statics fresh, its prefs read from the file
		Host.Reset();
		GameManager.opt_gravity = 2;
		string moved = PlayerPrefs.Path + ".moved";
		// The prefs file is moved and the path pointed at it, so the values must be read from the
		// file rather than from memory.
		File.Move(PlayerPrefs.Path, moved);
		PlayerPrefs.Path = moved;
		Boot();
		Assert.Equal(1, GameManager.opt_gravity);
		Assert.Equal(2f, GameManager.turnRestore);
	}

	[Fact]
	public void Adj_steering_maps_options_1_to_4_and_keeps_the_setting_for_others()
	{
		Boot();
		// Options 1 to 4 map by index: sensitivity 3 gives turnSense 4.5, gravity 3 gives
		// turnRestore 6.
		float[] sense = { 1, 2.5f, 4.5f, 6 }, restore = { 2, 4, 6, 8 };
		for (int i = 1; i <= 4; i++)
		{
			GameManager.opt_sensitivity = GameManager.opt_gravity = i;
			GameManager.instance.adj_Steering();
			Assert.Equal(sense[i - 1], GameManager.turnSense);
			Assert.Equal(restore[i - 1], GameManager.turnRestore);
		}
		// Out-of-range 0 and 5 leave the option 4 values (6 and 8) in place.
		foreach (int bad in new[] { 0, 5 })
		{
			GameManager.opt_sensitivity = GameManager.opt_gravity = bad;
			GameManager.instance.adj_Steering();
			Assert.Equal(6f, GameManager.turnSense);
			Assert.Equal(8f, GameManager.turnRestore);
		}
	}

	[Fact]
	public void Sound_option_gives_sfx_on_1_and_3_and_music_on_2_and_3()
	{
		Boot();
		// Option 0 gives neither, 1 effects only, 2 music only, 3 both.
		bool[] sfx = { false, true, false, true }, music = { false, false, true, true };
		for (int i = 0; i < 4; i++)
		{
			GameManager.opt_sound = i;
			Assert.Equal(sfx[i], GameManager.instance.can_sfx());
			Assert.Equal(music[i], GameManager.instance.can_music());
		}
	}

	[Fact]
	public void Sound_arrows_stop_and_start_the_music()
	{
		ToTitle();
		Click("options");
		Assert.True(Music());
		// Right from 3 wraps to 0 and stops the music; left from 0 wraps to 3 and restarts it.
		Click("opt_sound/car_right");
		Assert.Equal(0, GameManager.opt_sound);
		Assert.False(Music());
		Click("opt_sound/car_left");
		Assert.Equal(3, GameManager.opt_sound);
		Assert.True(Music());
		// Option 2 keeps the music and option 1 stops it; option 1 shows the icon opt_sound_2 and
		// is saved as 1.
		Click("opt_sound/car_left"); Assert.True(Music());
		Click("opt_sound/car_left"); Assert.False(Music());
		Assert.Equal("opt_sound_2", Tex("opt_sound/icon"));
		Assert.Equal(1, PlayerPrefs.GetInt("opt_sound"));
	}

	[Fact]
	public void Driving_throttle_moves_forward_brake_slows_jump_lifts_reset_levels()
	{
		ToTitle();
		GameObject car = StartRun();
		float z = car.transform.position.z;
		// One second of throttle moves the car more than 1 in z; half a second of brake cuts its
		// speed below a quarter.
		Host.Hold("Vertical"); Host.Run(1); Host.Release("Vertical");
		Assert.True(car.transform.position.z > z + 1);
		float speed = car.rigidbody.velocity.z;
		Host.Hold("brake"); Host.Run(0.5f); Host.Release("brake");
		Assert.True(car.rigidbody.velocity.z < speed / 4);
		Host.Run(1);
		float y = car.transform.position.y;
		// A jump lifts the car more than 0.5 within 0.2 s.
		Host.Press("jump"); Host.Run(0.2f);
		Assert.True(car.transform.position.y > y + 0.5f);
		Host.Run(2);
		// Reset clears a 20 degree roll and raises the car 0.35.
		Vector3 tilt = car.transform.eulerAngles;
		tilt.z = 20;
		car.transform.eulerAngles = tilt;
		y = car.transform.position.y;
		Host.Press("reset"); Host.Step();
		Assert.Equal(0f, car.transform.eulerAngles.z, 0.01f);
		Assert.Equal(y + 0.35f, car.transform.position.y, 0.01f);
	}

	[Fact]
	public void Bonuses_score_count_vanish_and_show_padded_on_the_hud()
	{
		ToTitle();
		GameObject car = StartRun();
		// A bare trigger box 4 ahead of the car, in its path; it must be removed by the time the
		// run checks it.
		GameObject plain = new GameObject("bonus_plain");
		plain.transform.position = car.transform.position + new Vector3(0, 0, 4);
		BoxCollider box = plain.AddComponent<BoxCollider>();
		box.size = new Vector3(3, 3, 1);
		box.isTrigger = true;
		Host.Hold("Vertical");
		// Driving on until a 5000 bonus is taken also takes the 100 and 500 ones: 100 + 500 + 5000
		// = 5600.
		RunUntil(() => GameManager.bon5000 > 0, 10);
		Host.Release("Vertical");
		Assert.Equal(5600, GameManager.bonScore);
		Assert.Equal(1, GameManager.bon100);
		Assert.Equal(1, GameManager.bon500);
		// Uses Unity's null comparison, which is true once the object is destroyed.
		Assert.True(plain == null);
		Assert.Null(Get("bonus_100p") ?? Get("bonus_500p") ?? Get("bonus_5000p"));
		GameManager.rotScore = 123456789;
		Host.Step();
		// The HUD pads bonScore to 8 digits and bon100 to 2; a rotScore longer than 8 digits is
		// shown in full.
		Assert.Equal("00005600", Text("Scoring/bonScore"));
		Assert.Equal("01", Text("Scoring/bon100"));
		Assert.Equal("123456789", Text("Scoring/rotScore"));
	}

	[Fact]
	public void Typing_lets_only_the_focused_field_type_until_cleared()
	{
		// Focus is static and held by name: only the focused field may type, and after clearing
		// none can.
		Typing.GotTypingFocus("name");
		Assert.True(Typing.CanIType("name"));
		Assert.False(Typing.CanIType("email"));
		Typing.ClearTypingFocus();
		Assert.False(Typing.CanIType("name"));
		Assert.False(Typing.CanIType("email"));
	}
}
