using System;
using System.IO;
using GameServerStub;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a fresh save and a fresh game server, and plays the
/// example's commands; what the game prints (sounds, addresses, errors) is kept in Out.
/// </summary>
static class Play
{
	public static StringWriter Out;
	public static GameServer Server;

	public static void Start(string scene, string lang = "English")
	{
		if (Server != null) Server.Stop();
		Server = GameServer.Start(0);
		Server.Now = () => new DateTime(2026, 12, 9, 12, 0, 0);
		Environment.SetEnvironmentVariable("GAME_SERVER", Server.Url);
		PlayerPrefs.DeleteAll();
		Common.lang = lang;
		if (scene != "title") Common.gameInit();
		Load(scene);
	}

	/// <summary>The next start of the program, with the save kept.</summary>
	public static void Load(string scene)
	{
		Host.Reset();
		Scenes.Register();
		Host.Platform = RuntimePlatform.LinuxPlayer;
		Host.Out = Out = new StringWriter();
		Application.LoadLevel(scene);
		Host.Frame();
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines) Assert.True(Commands.Run(line), line);
	}

	public static string Screen()
	{
		return Host.ScreenPrint();
	}

	public static T Find<T>(string path) where T : Component
	{
		GameObject go = Host.FindPath(path);
		Assert.True(go != null, "no " + path);
		return go.GetComponent<T>();
	}

	/// <summary>Where the screen print shows the first object whose path starts so.</summary>
	public static string At(string path)
	{
		foreach (string line in Screen().Split('\n'))
		{
			string[] f = line.Split(' ');
			if (f[0] == "object" && f[1].StartsWith(path)) return f[3].Replace(',', ' ');
		}
		return null;
	}

	/// <summary>Runs frames until a scene change has finished.</summary>
	public static void Until(string scene)
	{
		for (int i = 0; i < 200 && Host.SceneName != scene; i++) Host.Frame();
		Assert.Equal(scene, Host.SceneName);
		Run("frames 3");
	}
}
