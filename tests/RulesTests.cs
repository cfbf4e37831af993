/*
 * Checks save and timing rules on their own: the first-run defaults, how message-read bits are
 * packed into saved ints, prize claiming, the total-KP cap, award ids, menu slide frames, the
 * image timing of a motion and the decay of level points. Each test starts from an empty save,
 * either by clearing PlayerPrefs or through Play.Start, which clears it too.
 */
using System;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void GameInitWritesTheDefaultsOnceAndKeepsWhatFollows()
	{
		PlayerPrefs.DeleteAll();
		Common.lang = "Japanese";
		// With Japanese set, the defaults are written under Japanese names. The second call keeps
		// the KP and message bit set in between.
		Common.gameInit();
		Assert.Equal("校門", SaveData.Picture);
		Assert.Equal("エアリーピンクセーラー", SaveData.Dress);
		Assert.True(SaveData.getFlag("すっぴん"));
		Assert.False(SaveData.getFlag("キリットメガネ"));
		Assert.Equal("あなたの名前", SaveData.Name);
		SaveData.KP = 7;
		SaveData.SetMessageC(3);
		Common.gameInit();
		Assert.Equal(7, SaveData.KP);
		Assert.True(SaveData.GetMessageC(3));
	}

	[Fact]
	public void MessageBitsArePacked32AWord()
	{
		PlayerPrefs.DeleteAll();
		// Id 70 lands in word 70 / 32 = 2 at bit 70 % 32 = 6, so MESA2 holds 1 << 6. Id 64 is bit
		// 0 of the same word, and id 31 is bit 31 of MESA0.
		SaveData.SetMessageA(70);
		Assert.Equal(1 << 6, PlayerPrefs.GetInt("MESA2"));
		SaveData.SetMessageA(64);
		SaveData.SetMessageA(31);
		Assert.Equal((1 << 6) | 1, PlayerPrefs.GetInt("MESA2"));
		// 1 << 31 is int.MinValue, so the top bit is stored as a negative int.
		Assert.Equal(1 << 31, PlayerPrefs.GetInt("MESA0"));
		Assert.True(SaveData.GetMessageA(70));
		Assert.False(SaveData.GetMessageA(71));
		Assert.False(SaveData.GetMessageA(6));
		// Sets A and B keep separate bits for the same id.
		Assert.False(SaveData.GetMessageB(70));
	}

	[Fact]
	public void PrizesGrantTheirRewardOnlyWhenClaimedAndTheTotalIsCapped()
	{
		PlayerPrefs.DeleteAll();
		// State 1 marks a prize as earned with no reward. State 2 claims it and adds 100 to both
		// KP and the total.
		SaveData.SetPrize("prize1", 1);
		Assert.Equal(0, SaveData.KP);
		SaveData.SetPrize("prize1", 2);
		Assert.Equal(100, SaveData.KP);
		Assert.Equal(100, SaveData.ALLKP);
		SaveData.ALLKP = 99999990;
		// 99999990 + 20 would pass 99999999, so the total stops there, while KP still gains the
		// full 20 and reaches 120.
		SaveData.AddKp(20);
		Assert.Equal(99999999, SaveData.ALLKP);
		Assert.Equal(120, SaveData.KP);
	}

	[Fact]
	public void AwardIdsCountOnlyTheLinesThatHoldAnAward()
	{
		Play.Start("title");
		Title title = Play.Find<Title>(SaveData.Name);
		// The blank line is skipped, so id 1001 names the second award line. Id 1002 names none
		// and gives an empty string.
		title.awardData = new TextAsset("0,0,a,First,1\n\n1,1,b,Second,5\n");
		SaveData.Award = 1001;
		Assert.Equal("Second", title.getAward());
		SaveData.Award = 1002;
		Assert.Equal(string.Empty, title.getAward());
	}

	[Fact]
	public void AMenuAnimationIgnoresTheStateItIsInAndRunsItsFrames()
	{
		Play.Start("3dmoe");
		TextMenu menu = Play.Find<TextMenu>("TextMenu");
		Play.Run("frames 5");
		// Five frames after the start the menu is at frame 24. Asking for the state it is already
		// in leaves the frame alone.
		Assert.Equal(24, menu.Frame);
		menu.chgAnime(Menu.MenuState.STATE_IN, 30);
		Assert.Equal(24, menu.Frame);
		// Switching to STATE_OUT with 3 runs down to frame 0 within five frames. The image moves
		// right without reaching 720 and then stays put.
		menu.chgAnime(Menu.MenuState.STATE_OUT, 3);
		float x = menu.GetComponent<GUITexture>().pixelInset.x;
		Play.Run("frames 5");
		Assert.Equal(0, menu.Frame);
		float moved = menu.GetComponent<GUITexture>().pixelInset.x;
		Assert.True(moved > x && moved < 720);
		Play.Run("frames 5");
		Assert.Equal(moved, menu.GetComponent<GUITexture>().pixelInset.x);
	}

	[Fact]
	public void AMotionHoldsEachImageForItsFramesThenAnotherFollows()
	{
		Play.Start("3dmoe");
		AnimationTest anim = Play.Find<AnimationTest>("AnimationTest");
		GUITexture shown = anim.GetComponent<GUITexture>();
		anim.setMotion(MOTION_TYPE.MOTION_WAIT1);
		Play.Run("frames 10");
		// After 10 frames MOTION_WAIT1 shows c0_00, then c0_01 and c0_02 for one frame each. It
		// then shows c0_00 again for 17 frames before the next c0_01.
		Assert.Equal("c0_00", shown.texture.name);
		Play.Run("frames 1");
		Assert.Equal("c0_01", shown.texture.name);
		Play.Run("frames 1");
		Assert.Equal("c0_02", shown.texture.name);
		Play.Run("frames 1");
		Assert.Equal("c0_00", shown.texture.name);
		Play.Run("frames 17");
		Assert.Equal("c0_01", shown.texture.name);
		Play.Run("frames 1");
		Assert.Equal("c0_00", shown.texture.name);
	}

	[Fact]
	public void LevelPointsDecaySlowerAsTheyFall()
	{
		Play.Start("3dmoe");
		ShootHearts shoot = Play.Find<ShootHearts>("Shoot");
		// Each pair is a value and what one frame leaves of it: -10 at 1500, -4 at 1000, -2 at
		// 800, -1 at 500, 300 and 1, while 0 stays 0.
		int[][] steps = { new[] { 1500, 1490 }, new[] { 1000, 996 }, new[] { 800, 798 }, new[] { 500, 499 }, new[] { 300, 299 }, new[] { 1, 0 }, new[] { 0, 0 } };
		foreach (int[] step in steps)
		{
			shoot.level_point = step[0];
			Play.Run("frames 1");
			Assert.Equal(step[1], shoot.level_point);
		}
	}
}
