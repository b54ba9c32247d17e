// The start: registers the scene builders, boots the game and plays commands read one a line from standard input.
// `--server` also starts the publisher's server stand-in (stubs/ScoreServer) on a free loopback port.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// The flag may appear anywhere among the arguments; the finally block below kills the
		// server whether the input ends normally or a command throws.
		Process server = Array.IndexOf(args, "--server") >= 0 ? StartServer() : null;
		try
		{
			Scenes.Register();
			Host.Start("_Boot");
			Host.Step();
			string line;
			while ((line = Console.ReadLine()) != null) Command(line.Trim());
			Host.Quit();
		}
		finally { if (server != null) server.Kill(); }
		return 0;
	}

	static Process StartServer()
	{
		// Binding to port 0 lets the system pick a free loopback port, which is read back and
		// released so that the server process can bind it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		ProcessStartInfo info = new ProcessStartInfo("dotnet");
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ScoreServer.dll"));
		info.ArgumentList.Add("--urls");
		info.ArgumentList.Add("http://127.0.0.1:" + port + "/");
		info.RedirectStandardOutput = true;
		Process server = Process.Start(info);
		// Waits for the server's first output line and echoes it, so the game makes no requests
		// before the server is listening.
		Console.WriteLine(server.StandardOutput.ReadLine());
		Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", "127.0.0.1:" + port);
		return server;
	}

	public static void Command(string line)
	{
		// Splits into at most two parts: "type hello world" gives the command "type" and the
		// argument "hello world"; blank lines and lines starting with # do nothing.
		string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#")) return;
		string arg = parts.Length > 1 ? parts[1] : "";
		switch (parts[0])
		{
			case "click":
				GameObject target = GameObject.Find(arg);
				if (target == null) { Console.WriteLine("no object " + arg); return; }
				// The click's frame, then the next one, where a scene it opened has started.
				Host.Click(target);
				Host.Step();
				Host.Step();
				break;
			case "hold":
				string[] held = arg.Split(' ');
				// A missing duration means 1: "hold up 2.5" holds up for 2.5 and "hold up" for 1.
				// Numbers use a dot whatever the locale, and a malformed one throws.
				Host.Hold(held[0], held.Length > 1 ? float.Parse(held[1], CultureInfo.InvariantCulture) : 1);
				break;
			case "release": Host.Release(arg); break;
			case "press": Host.Press(arg); Host.Step(); break;
			case "type": Host.Type(arg); Host.Step(); break;
			case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command " + parts[0]); break;
		}
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in Host.SceneObjects)
		{
			// Inactive objects are skipped. The text and texture tests below use
			// UnityEngine.Object's conversion to bool, which is false for a null component.
			if (!go.active) continue;
			GUIText text = go.guiText;
			if (text && text.enabled && text.text != "") Console.WriteLine("text " + go.name + ": " + text.text.Replace("\n", " | "));
			GUITexture picture = go.guiTexture;
			if (picture && picture.enabled && picture.texture) Console.WriteLine("texture " + go.name + ": " + picture.texture.name);
		}
		GameObject car = GameObject.Find("Car");
		if (car) Console.WriteLine("car " + car.transform.position + " speed " + car.rigidbody.velocity.magnitude.ToString("F1", CultureInfo.InvariantCulture));
	}
}
