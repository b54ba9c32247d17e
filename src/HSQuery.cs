using System;
using System.Diagnostics;

[Serializable]
public class HSQuery
{
	/// <summary>
	/// Runs the command with the given arguments and returns what it printed.
	/// </summary>
	public static string shell(string command, string arguments)
	{
		ProcessStartInfo info = new ProcessStartInfo(command, arguments);
		info.RedirectStandardOutput = true;
		info.UseShellExecute = false;
		using (Process process = Process.Start(info))
		{
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}
}
