/*
 * Runs the Play.dll console host as a child process, drives it through a scripted session on
 * stdin, and checks the output of each "show" command.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
	[Fact]
	public void Play_with_server_drives_a_timed_run_into_bonuses_and_shows_the_summary_and_score_list()
	{
		// A unique prefs file gives the run a user id and name, so the posted score lists under
		// Ann.
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		File.WriteAllText(prefs, "userid\tu1\nname\tAnn\n");
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
		info.ArgumentList.Add("Play.dll");
		info.ArgumentList.Add("--server");
		info.Environment["UNITY_PLAYERPREFS"] = prefs;
		// Other tests set this variable process-wide; removing it keeps the child from inheriting
		// a stale server address.
		info.Environment.Remove("UNITY_WWW_SERVER");
		using Process play = Process.Start(info);
		try
		{
			play.StandardInput.Write("click continue\nclick options\nclick opt_save/car_right\nclick back\nclick menu_timed_60\n"
				+ "wait 5.2\nshow\nhold Vertical\nwait 3\nshow\npress escape\nwait 4\nshow\n");
			play.StandardInput.Close();
			// Reading output asynchronously before waiting keeps a full output pipe from stalling
			// the child.
			var output = play.StandardOutput.ReadToEndAsync();
			Assert.True(play.WaitForExit(60000), "Play did not end");
			string[] shows = output.Result.Split("scene ");
			// Three "show" commands yield four pieces, the first being whatever precedes the first
			// scene.
			Assert.Equal(4, shows.Length);
			Assert.StartsWith("_Level1", shows[1]);
			Assert.Contains("countdown: GO!", shows[1]);
			Assert.Matches(@"bonScore: 0*[1-9]", shows[2]);
			Assert.StartsWith("_Title", shows[3]);
			Assert.Contains("Game Mode: TIMED 60", shows[3]);
			// The total without leading zeros is what the high-score list shows.
			string total = Regex.Match(shows[3], @"Total Score: 0*([1-9]\d*)").Groups[1].Value;
			Assert.Contains("text highscores: Ann " + total + "\n", shows[3]);
			Assert.Contains("text ranks: 1\n", shows[3]);
		}
		finally
		{
			if (!play.HasExited) play.Kill(true);
			File.Delete(prefs);
		}
	}
}
