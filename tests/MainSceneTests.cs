/*
 * Plays the main scene, where hearts spawn, float away and are caught by clicks. It checks
 * scoring, the friend message, the girl's animation, the saved look of the scene and the menus.
 * Tests wait for the first heart with NextHeart, then step frames and send clicks, taps and keys
 * through Play.Run. Results are read from SaveData, from scene objects and from the text in
 * Play.Out. Click positions come from Play.At, which reads them off the screen print.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests
{
	/// <summary>Runs frames until a heart floats on the screen.</summary>
	static GameObject NextHeart()
	{
		// Runs one frame between checks and gives up with an exception after 400 frames.
		for (int i = 0; i < 400; i++)
		{
			GameObject h = Host.FindPath("hearts/heart(Clone)");
			if (h != null) return h;
			Host.Frame();
		}
		throw new Exception("no heart spawned");
	}

	[Fact]
	public void HeartsSpawnFloatUpAndEscapeAfter300FramesResettingTheirRush()
	{
		Play.Start("3dmoe");
		HeartSpawning spawning = Play.Find<HeartSpawning>("HeartLancher");
		GameObject heart = NextHeart();
		// Hearts move toward larger z as they float.
		float z = heart.transform.position.z;
		Play.Run("frames 30");
		Assert.True(heart.transform.position.z > z);
		int category = heart.GetComponent<Heart>().category;
		// A non-zero rush is set for the heart's category so that its reset can be seen when the
		// heart leaves. The 30 + 280 frames run past the 300-frame life.
		spawning.rush[category] = 4;
		Play.Run("frames 280");
		// A destroyed GameObject converts to false, so this checks that the heart is gone.
		Assert.False(heart);
		Assert.Equal(0, spawning.rush[category]);
	}

	[Fact]
	public void TheLevelFromTheLevelPointsShortensTheSpawnWait()
	{
		Play.Start("3dmoe");
		HeartSpawning spawning = Play.Find<HeartSpawning>("HeartLancher");
		ShootHearts shoot = Play.Find<ShootHearts>("Shoot");
		NextHeart();
		for (int i = 0; i < 400; i++)
		{
			// Level points decay every frame (1500 drops to 1490 in one frame in RulesTests), so
			// they are set again before each frame to hold the level.
			shoot.level_point = 1500;
			Host.Frame();
		}
		Assert.Equal(2, spawning.getLevel());
		Assert.True(GameObject.FindGameObjectsWithTag("Enemy").Length > 5);
	}

	[Fact]
	public void CatchingAHeartScoresShowsAFriendLineAndPlaysTheGirl()
	{
		Play.Start("3dmoe");
		GameObject heart = NextHeart();
		Assert.Equal(0, heart.GetComponent<Heart>().category);
		Play.Run("click " + Play.At("hearts/heart(Clone)"));
		Assert.False(heart);
		// One caught heart of category 0 adds 1 to the starting 100 KP, counts one rush and sets
		// 500 level points.
		Assert.Equal(101, SaveData.KP);
		Assert.Equal(1, SaveData.RushC);
		Assert.Equal(500, Play.Find<ShootHearts>("Shoot").level_point);
		Assert.Contains("play se_touch", Play.Out.ToString());
		Assert.Contains("play se_catch", Play.Out.ToString());
		Assert.NotNull(GameObject.Find("exrolision(Clone)"));
		Animation girl = Play.Find<Animation>("girl_test0616_300_2naosi");
		Assert.True(girl.IsPlaying("fun1") || girl.IsPlaying("fun2") || girl.IsPlaying("sp1"));

		string line = Play.Find<Text>("Message/Text").text;
		// Finds which friend line is shown by its index in the text file, after the same [NAME]
		// replacement, and checks that this id was marked read.
		int id = Array.IndexOf(Resources.Load<TextAsset>("text/pokekano_txt_c").text.Replace("[NAME]", SaveData.Name).Split('\n'), line);
		Assert.True(SaveData.GetMessageC(id));
		Assert.NotNull(Host.FindPath("Message/new"));
		Assert.NotNull(Host.FindPath("Message/kp/KP(Clone)"));
		Play.Run("frames 12");
		Assert.Contains("oneshot voice_c_0", Play.Out.ToString());
		// After the catch the camera is expected below height 18. Then 200 more frames close the
		// message.
		Assert.True(Camera.main.transform.position.y < 18);
		Play.Run("frames 200");
		Assert.Null(Host.FindPath("Message"));
	}

	[Fact]
	public void TheNewBadgeShowsOnlyOnALineNeverReadAndALoveChanceDoublesTheHearts()
	{
		Play.Start("3dmoe");
		NextHeart();
		Play.Run("click " + Play.At("hearts/heart(Clone)"));
		MessageNew message = Play.Find<MessageNew>("Message");
		message.Initialize(1, 50);
		Assert.NotNull(Host.FindPath("Message/new"));
		Assert.True(SaveData.GetMessageB(50));
		message.Initialize(1, 50);
		Assert.Null(Host.FindPath("Message/new"));

		int kp = SaveData.KP;
		SaveData.LoveChance = 3;
		// With LoveChance 3, a bonus of 5 is doubled to 10 and LoveChance drops to -7. The next
		// bonus of 5 is added plainly, so a negative LoveChance does not double.
		message.setBonus(5);
		Assert.Equal(kp + 10, SaveData.KP);
		Assert.Equal(-7, SaveData.LoveChance);
		message.setBonus(5);
		Assert.Equal(kp + 15, SaveData.KP);
	}

	[Fact]
	public void TheMainSceneShowsTheSavedPictureOutfitCounterAndBadge()
	{
		Play.Start("3dmoe");
		SaveData.Picture = "Beach";
		SaveData.Dress = "Blue lemon Sailor suit";
		SaveData.Accessory = "Tightly glasses";
		SaveData.Hair = "Brown color";
		SaveData.LoveChance = 100;
		// Play.Load restarts the scene on the saved choices, and 30 frames run before the screen
		// is read.
		Play.Load("3dmoe");
		Play.Run("frames 30");
		string screen = Play.Screen();
		Assert.DoesNotContain("exception", Play.Out.ToString());
		Assert.Contains("object bg BG05_m", screen);
		Assert.Contains("object girl_test0616_300_2naosi/body dress1", screen);
		Assert.Contains("object girl_test0616_300_2naosi/megane", screen);
		Assert.Equal("hair2", Play.Find<Renderer>("girl_test0616_300_2naosi/kami1").materials[0].mainTexture.name);
		Assert.Contains("text KpText/Text \"100\"", screen);
		Assert.Contains("guitexture LoveChance love_chance", screen);
		Assert.Contains("guitexture AnimationTest c0_0", screen);
		Assert.Contains("gui Label", screen);
		Assert.Contains("\"location:0\"", screen);
		Assert.True(Play.Find<GUITexture>("TextMenu").pixelInset.x < 530);
		Animation girl = Play.Find<Animation>("girl_test0616_300_2naosi");
		Assert.True(girl.IsPlaying("idle0") || girl.IsPlaying("idle1"));

		SaveData.Accessory = "No makeup";
		SaveData.LoveChance = 0;
		Play.Load("3dmoe");
		// Without glasses and with LoveChance 0, both the glasses object and the love-chance image
		// are left out.
		Assert.DoesNotContain("megane", Play.Screen());
		Assert.DoesNotContain("LoveChance", Play.Screen());
	}

	[Fact]
	public void TheBackgroundIndexPicksTheFileAndTheLightGroup()
	{
		Play.Start("3dmoe");
		SaveData.Picture = "Starry hill";
		Play.Load("3dmoe");
		Assert.Contains("object bg BG00_e", Play.Screen());
		// The expected color copies the actual alpha, so only red, green and blue are compared.
		Assert.Equal(new Color(1f, 0.909f, 0.745f, RenderSettings.ambientLight.a), RenderSettings.ambientLight);
		// A picture name with no entry gives BG01_e.
		SaveData.Picture = "nowhere";
		Play.Load("3dmoe");
		Assert.Contains("object bg BG01_e", Play.Screen());
	}

	[Fact]
	public void MenusOpenAndClose()
	{
		Play.Start("3dmoe");
		NextHeart();
		Play.Run("press HomeMenu/Button");
		Assert.NotNull(Host.FindPath("menu"));
		Assert.Null(Host.FindPath("HomeMenu/Button"));
		// After 300 frames with the menu open, no heart is left. The camera sits near height 28,
		// checked to one decimal place.
		Play.Run("frames 300");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Equal(28f, Camera.main.transform.position.y, 1);
		Play.Run("press menu/close");
		Assert.Null(Host.FindPath("menu"));

		// A click at 645 1105 opens the menu again and a right click elsewhere closes it. On
		// Android a tap opens it and Escape closes it.
		Play.Run("click 645 1105");
		Assert.NotNull(Host.FindPath("menu"));
		Play.Run("rclick 10 10");
		Assert.Null(Host.FindPath("menu"));
		Play.Run("platform android", "tap 645 1105");
		Assert.NotNull(Host.FindPath("menu"));
		Play.Run("key Escape");
		Assert.Null(Host.FindPath("menu"));

		// A click at 360 1230 opens the store page, which shows as an open line in the output.
		Play.Run("click 360 1230");
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.app", Play.Out.ToString());

		// The custom button in the menu changes the scene and sets the list mode to custom.
		Play.Run("click 645 1105", "press menu/custom");
		Play.Until("custom");
		Assert.Equal(Common.LIST_TYPE.LIST_TYPE_CUSTOM, Common.gListType);
	}
}
