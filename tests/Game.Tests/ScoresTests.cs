/*
 * Tests the title screen's update prompt and score summary against real score-server processes.
 * Serve launches ScoreServer.dll on a free loopback port, waits for its ready line and then points
 * UNITY_WWW_SERVER at it for the game side to use. Dispose kills every server a test started.
 * Title fakes the statics a finished run leaves behind and reloads _Title, after which the
 * assertions read the summary, the server's high-score list and the rank.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class ScoresTests : GameTest
{
	readonly List<Process> servers = new List<Process>();

	public static int FreePort()
	{
		// Binding to port 0 lets the OS pick an unused port, which is read back and released for
		// the server to take.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	void Serve(string version = "1.3", string file = null)
	{
		int port = FreePort();
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "ScoreServer.dll"), "--urls", "http://127.0.0.1:" + port + "/", "--version", version })
			info.ArgumentList.Add(a);
		if (file != null) { info.ArgumentList.Add("--file"); info.ArgumentList.Add(file); }
		Process p = Process.Start(info);
		servers.Add(p);
		// Blocks until the server's first output line reports it is listening, so no request is
		// sent before it is ready.
		Assert.Contains("listening", p.StandardOutput.ReadLine());
		// Set only after the server is up, so each call redirects the game to the newest server.
		Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", "127.0.0.1:" + port);
	}

	public override void Dispose()
	{
		// Waiting for exit makes sure the ports and the scores file are released before the next
		// test.
		foreach (Process p in servers) { p.Kill(); p.WaitForExit(); }
		base.Dispose();
	}

	static string Login()
	{
		Host.Start("_Title");
		// Seeding "?" means an empty result proves the step rewrote the text rather than leaving
		// it untouched.
		Get("login").guiText.text = "?";
		Host.Step();
		return Text("login");
	}

	// The title after a run: the finished run's statics as Start_Button and the race leave them.
	static void Title(string mode, int saving, bool ran = true)
	{
		GameManager.gameRunning = ran;
		GameManager.gameMode = mode;
		GameManager.opt_saving = saving;
		Host.Start("_Title");
		Host.Run(0.1f);
	}

	[Fact]
	public void Update_check_prompts_only_for_another_version_and_not_on_a_network_error()
	{
		// Nothing listens on this fresh port, so the check hits a network error and must show no
		// prompt.
		Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", "127.0.0.1:" + FreePort());
		Assert.Equal("", Login());
		// The default version 1.3 matches the game's version, so again no prompt appears.
		Serve();
		Assert.Equal("", Login());
		Serve("1.4");
		Assert.Equal("New version available - Click here to download", Login());
	}

	[Fact]
	public void Title_sums_up_timed_and_crazy_runs_posts_with_saving_on_and_shows_server_list_and_rank()
	{
		Serve();
		GameManager.userid = "u1";
		GameManager.uname = "Ann";
		// With gameRunning false there is no finished run, so no summary and no rank.
		Title("timed", 1, false);
		Assert.Equal("You dont have any last game stats this session", Text("score_manager/lastscore"));
		Assert.Equal("N/A", Text("score_manager/ranks"));

		// A competing timed score of 40000 from another user, so Ann's 29500 lists second and
		// ranks 2.
		Assert.Null(new WWW("http://games.example/postscore.aspx?userid=u2&name=Bob&score=40000&mode=timed&level=1").error);
		GameManager.gameTime = 120;
		GameManager.rotScore = 300;
		GameManager.bonScore = 5600;
		Title("timed", 1);
		// (420 - 120) / 60 = 5 times (300 + 5600)
		Assert.Contains("Total Score: 00029500", Text("score_manager/lastscore"));
		Assert.Equal("Bob 40000\nAnn 29500", Text("score_manager/highscores"));
		Assert.Equal("2", Text("score_manager/ranks"));

		GameManager.rotScore = 10000;
		// With saving off the total is still shown, (10000 + 5600) * 5 = 78000, but the list keeps
		// 29500.
		Title("timed", 0);
		Assert.Contains("Total Score: 00078000", Text("score_manager/lastscore"));
		Assert.Equal("Bob 40000\nAnn 29500", Text("score_manager/highscores"));

		GameManager.rotScore = 1;
		GameManager.bonScore = 100;
		GameManager.hangTime = 2;
		GameManager.hangTimeA = 3;
		GameManager.hangTimeI = 4;
		GameManager.superSpin = 5;
		GameManager.nitroEnabled = true;
		Title("crazy", 1);
		// 1 + 100 + 2*100 + 3*500 + 4*2500 + 5*500 + 5000 for nitro
		Assert.Contains("Total Score: 00019301", Text("score_manager/lastscore"));
		// The list is per mode, so Bob's timed score doesn't appear here and Ann ranks 1.
		Assert.Equal("Ann 19301", Text("score_manager/highscores"));
		Assert.Equal("1", Text("score_manager/ranks"));
	}

	/// <summary>
	/// The test writes shell scripts and sets Unix file modes, which Windows lacks.
	/// </summary>
	[Fact, System.Runtime.Versioning.UnsupportedOSPlatform("windows")]
	public void Posted_score_carries_the_machine_id_from_ifconfig_on_os_x_and_none_on_linux_or_unlabelled_windows()
	{
		string dir = Directory.CreateTempSubdirectory().FullName, path = Environment.GetEnvironmentVariable("PATH");
		string ifconfig = Path.Combine(dir, "ifconfig"), file = Path.Combine(dir, "scores.txt");
		// The expected machine id is this ether address with its colons removed.
		File.WriteAllText(ifconfig, "#!/bin/sh\necho 'en0: flags=8863<UP>'\nprintf '\\tether 00:11:22:33:44:55 \\n'\necho '\tinet 10.0.0.2'\n");
		File.WriteAllText(Path.Combine(dir, "ipconfig"), "#!/bin/sh\necho 'Physische Adresse . . . : 00-11-22-33-44-55'\n");
		foreach (string command in new[] { ifconfig, Path.Combine(dir, "ipconfig") })
			File.SetUnixFileMode(command, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
		// Putting the temp directory first on PATH makes the game run these fake tools instead of
		// the system ones.
		Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
		try
		{
			Serve("1.3", file);
			GameManager.bonScore = 100;
			Application.platform = RuntimePlatform.OSXPlayer;
			Title("crazy", 1);
			Application.platform = RuntimePlatform.LinuxPlayer;
			Title("crazy", 1);
			Application.platform = RuntimePlatform.WindowsPlayer;
			Title("crazy", 1);
			// The server appends one line per post, in the order OS X, Linux, Windows, each ending
			// in a tab and the machine id.
			string[] posts = File.ReadAllLines(file);
			Assert.EndsWith("\t001122334455", posts[0]);
			Assert.EndsWith("\t", posts[1]);
			Assert.EndsWith("\t", posts[2]);
		}
		finally { Environment.SetEnvironmentVariable("PATH", path); Directory.Delete(dir, true); }
	}
}
