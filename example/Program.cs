// The example player: builds the scenes, loads "title" and plays the commands read from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		UnityEngine.Random.InitState(0);
		Application.LoadLevel("title");
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			Host.Out.WriteLine("> " + line);
			Commands.Run(line);
		}
		// Unity writes PlayerPrefs out when the application quits
		PlayerPrefs.Save();
		Host.Out.Flush();
	}
}

/// <summary>
/// One player command a line; Run returns false (after printing why) when the line is not a
/// command or could not be carried out.
/// </summary>
public static class Commands
{
	public const string Usage =
		"usage: frames N | click X Y | rclick X Y | tap X Y | key NAME | type TEXT | press PATH | slide PATH VALUE\n" +
		"       | platform android|desktop | show | prefs      (X Y in GUI coordinates, top-left origin)";

	/// <summary>The saved values the game uses, printed by "prefs".</summary>
	public static readonly string[] StringKeys = { "Name", "UID", "Picture", "Dress", "Hair", "Accessory" };
	public static readonly string[] FloatKeys = { "BGM", "SE", "VOICE" };
	public static readonly string[] PrefKeys = { "init", "tuto", "KP", "ALLKP", "LoginCount", "Name", "UID", "Picture", "Dress", "Hair", "Accessory", "Award", "RankWeek", "InfoText", "LoveChance", "RushA", "RushB", "RushC", "BGM", "SE", "VOICE", "LANG", "prize0", "prize1" };

	public static bool Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return true;
		}
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string rest = sp < 0 ? string.Empty : line.Substring(sp + 1);
		string[] a = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		try
		{
			switch (cmd)
			{
			case "frames":
				int n;
				if (a.Length != 1 || !int.TryParse(a[0], out n) || n < 0) break;
				for (int i = 0; i < n; i++)
				{
					Host.Frame();
				}
				return true;
			case "click":
			case "rclick":
				if (!Point(a, out x, out y)) break;
				int b = cmd == "click" ? 0 : 1;
				Host.MouseDown(b, x, y);
				Host.Frame();
				Host.MouseUp(b, x, y);
				Host.Frame();
				return true;
			case "tap":
				if (!Point(a, out x, out y)) break;
				Host.Touch(TouchPhase.Began, x, y);
				Host.Frame();
				Host.Touch(TouchPhase.Ended, x, y);
				Host.Frame();
				return true;
			case "key":
				KeyCode k;
				if (a.Length != 1 || !Enum.TryParse(a[0], true, out k)) break;
				Host.Key(k);
				Host.Frame();
				return true;
			case "type":
				if (rest.Length == 0) break;
				Host.Type(rest.Replace("\\b", "\b"));
				Host.Frame();
				return true;
			case "press":
				if (a.Length != 1) break;
				return Press(a[0]);
			case "slide":
				float v;
				if (a.Length != 2 || !float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out v)) break;
				return Slide(a[0], v);
			case "platform":
				if (a.Length != 1) break;
				if (a[0] == "android") Host.Platform = RuntimePlatform.Android;
				else if (a[0] == "desktop") Host.Platform = RuntimePlatform.LinuxPlayer;
				else break;
				return true;
			case "show":
				if (a.Length != 0) break;
				Host.Out.Write(Host.ScreenPrint());
				return true;
			case "prefs":
				if (a.Length != 0) break;
				PrintPrefs();
				return true;
			}
		}
		catch (Exception e)
		{
			Report(cmd, e);
			return false;
		}
		Host.Out.WriteLine(Usage);
		return false;
	}

	static bool Point(string[] a, out float x, out float y)
	{
		x = y = 0;
		return a.Length == 2
			&& float.TryParse(a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
	}

	/// <summary>Presses the uGUI Button (or turns on the Toggle) at the path, then runs a frame.</summary>
	public static bool Press(string path)
	{
		GameObject go = Host.FindPath(path);
		Button b = go == null ? null : go.GetComponent<Button>();
		Toggle t = go == null ? null : go.GetComponent<Toggle>();
		if (b == null && t == null)
		{
			Host.Out.WriteLine("no button or toggle at " + path);
			return false;
		}
		try
		{
			if (b != null) b.onClick.Invoke();
			else t.isOn = true;
		}
		catch (Exception e)
		{
			Report("press", e);
		}
		Host.Frame();
		return true;
	}

	public static bool Slide(string path, float value)
	{
		GameObject go = Host.FindPath(path);
		Slider s = go == null ? null : go.GetComponent<Slider>();
		if (s == null)
		{
			Host.Out.WriteLine("no slider at " + path);
			return false;
		}
		try
		{
			s.value = value;
		}
		catch (Exception e)
		{
			Report("slide", e);
		}
		Host.Frame();
		return true;
	}

	/// <summary>A listener run by a command threw (in Unity the event would log it and go on).</summary>
	static void Report(string cmd, Exception e)
	{
		while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
		Host.Out.WriteLine("exception: " + cmd + ": " + e.GetType().Name + ": " + e.Message);
	}

	public static void PrintPrefs()
	{
		foreach (string key in PrefKeys)
		{
			string v;
			if (!PlayerPrefs.HasKey(key)) v = "-";
			else if (Array.IndexOf(FloatKeys, key) >= 0) v = PlayerPrefs.GetFloat(key).ToString("0.00", CultureInfo.InvariantCulture);
			else if (Array.IndexOf(StringKeys, key) >= 0) v = "\"" + PlayerPrefs.GetString(key) + "\"";
			else v = PlayerPrefs.GetInt(key).ToString(CultureInfo.InvariantCulture);
			Host.Out.WriteLine("pref " + key + " " + v);
		}
	}
}
