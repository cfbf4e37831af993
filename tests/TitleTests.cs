/*
 * Drives the title, tutorial and scene-transition flows through the Play harness, then checks
 * saved data, screen output and a fake server. Each test starts a scene with Play.Start and
 * reloads it with Play.Load, so every later start sees what the earlier one saved. The first test
 * depends on this order: the ranking, notice and prize steps each need the save left by the start
 * before them.
 */
using System;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void FirstLaunchWritesDefaultsTakesTheNameAndTalksToTheServer()
	{
		Play.Start("title");
		Assert.Equal(100, SaveData.KP);
		Assert.Equal("School gate", SaveData.Picture);
		// The backspaces remove whatever the field already holds, so only the typed name is left.
		// The two frames let it reach SaveData.Name.
		Play.Run("type \\b\\b\\b\\b\\b\\b\\b\\bまさと", "frames 2");
		Assert.Equal("まさと", SaveData.Name);
		Assert.Contains("gui TextField", Play.Screen());
		string uid = SaveData.UID;
		Assert.Equal(32, uid.Length);
		Assert.DoesNotContain("exception", Play.Out.ToString());

		// the next start sends the update: first place of the week, the notice shown once
		Play.Load("title");
		Play.Run("frames 2");
		Assert.Equal(uid, SaveData.UID);
		Assert.Equal(1, SaveData.Ranking);
		Assert.Equal(1, SaveData.InfoText);
		Assert.Contains("\"\\nWelcome back\"", Play.Screen());
		Assert.Equal(0, SaveData.LoveChance);
		Assert.StartsWith("まさと,", Play.Server.Handle("/poke/php/getranking.php?rank_type=0"));

		// with a rank, the start asks for the prize: the rank is 0 from then on
		Play.Load("title");
		Play.Run("frames 2");
		Assert.DoesNotContain("Welcome back", Play.Screen());
		Play.Load("title");
		Play.Run("frames 2");
		Assert.Equal(0, SaveData.Ranking);
		Assert.Equal(0, SaveData.LoveChance);

		// the first update of a day without a rank grants a love chance
		Play.Server.Now = () => new DateTime(2026, 12, 10, 12, 0, 0);
		Play.Load("title");
		Play.Run("frames 2");
		Assert.Equal(2000, SaveData.LoveChance);

		// a login that meets an error page keeps no uid
		PlayerPrefs.DeleteAll();
		Environment.SetEnvironmentVariable("GAME_SERVER", Play.Server.Url + "down");
		Play.Load("title");
		Play.Run("frames 2");
		Assert.Equal("", SaveData.UID);
	}

	[Fact]
	public void ANoticeShowsOnlyWhenItsIdGrowsAnd9999IsNeverKept()
	{
		Play.Start("title");
		Play.Run("frames 2");
		Play.Server.NoticeId = 9999;
		Play.Load("title");
		Play.Run("frames 2");
		Assert.Contains("Welcome back", Play.Screen());
		// Id 9999 still shows the notice but leaves InfoText at its earlier 0.
		Assert.Equal(0, SaveData.InfoText);

		SaveData.InfoText = 5;
		Play.Server.NoticeId = 5;
		Play.Load("title");
		Play.Run("frames 2");
		Assert.DoesNotContain("Welcome back", Play.Screen());
		Assert.Equal(5, SaveData.InfoText);
	}

	[Fact]
	public void StartButtonOpensTheTutorialFirstThenTheMainSceneWithAGreetingByTheHour()
	{
		Play.Start("title");
		Play.Run("click 360 905");
		int hour = DateTime.Now.Hour;
		// Hours before 6 or after 18 pick yoru, hours before 12 pick asa, and the rest pick hiru.
		// For example, hour 14 gives hiru.
		string voice = hour < 6 || hour > 18 ? "yoru" : hour < 12 ? "asa" : "hiru";
		Assert.Contains("oneshot " + voice + " volume 1.00", Play.Out.ToString());
		Play.Until("tutorial");
		Assert.Equal(0, SaveData.LoginCount);

		// With tuto set to 0, the next start skips the tutorial and raises LoginCount to 1.
		PlayerPrefs.SetInt("tuto", 0);
		Play.Load("title");
		Play.Run("click 360 905");
		Play.Until("3dmoe");
		Assert.Equal(1, SaveData.LoginCount);
	}

	[Fact]
	public void EachClickOrTapTurnsAPageAndTheLastEndsTheTutorial()
	{
		Play.Start("tutorial");
		Tutorial tutorial = Play.Find<Tutorial>("Tutorial");
		Play.Run("click 10 10");
		Assert.Equal("op_01_en", tutorial.custom.label.normal.background.name);
		Play.Run("platform android", "tap 10 10");
		Assert.Equal("op_02_en", tutorial.custom.label.normal.background.name);
		Assert.Contains("play se_page", Play.Out.ToString());
		// Four more taps reach the last page. tuto stays 1 until the final tap sets it to 0.
		for (int i = 0; i < 4; i++) Play.Run("tap 10 10");
		Assert.Equal(1, PlayerPrefs.GetInt("tuto"));
		Play.Run("tap 10 10");
		Assert.Equal(0, PlayerPrefs.GetInt("tuto"));
		Play.Until("3dmoe");
	}

	[Fact]
	public void ASceneChangeFadesOutLoadsAndFadesIn()
	{
		Play.Start("title");
		LoadTransition.Load("tutorial", 0.5f, Scenes.Tex("white"), Color.white);
		// After ten frames the fade-out is still running: the title scene remains, and the white
		// texture covers the full 720x1280 screen.
		Play.Run("frames 10");
		Assert.Equal("title", Host.SceneName);
		Assert.Contains("gui DrawTexture 0,0,720,1280 \"white\"", Play.Screen());
		Play.Run("frames 20");
		Assert.Equal("tutorial", Host.SceneName);
		Assert.NotNull(GameObject.Find("loadTransition"));
		// The loadTransition object outlives the scene load and is gone once the fade-in ends,
		// taking the white cover with it.
		Play.Run("frames 40");
		Assert.Null(GameObject.Find("loadTransition"));
		Assert.DoesNotContain("\"white\"", Play.Screen());
	}
}
