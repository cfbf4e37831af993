/*
 * Drives the list scene through each of its modes (voice lines, picture and present shops, awards,
 * prizes and the server ranking) and checks rows, captions, sprites, saved values and the sounds
 * written to Play.Out. Each test picks the mode through Common.gListType before Play.Start or
 * Open, because the scene takes that field when it loads. Open restarts the scene on the current
 * save, so changes made to SaveData after Start show only after it. Rows are reached through the
 * paths that Row builds, and presses and frames are sent as text commands through Play.Run.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ListTests
{
	/// <summary>
	/// Sets the mode before loading, because the scene reads it on load. Play.Load then restarts
	/// the scene without clearing the save.
	/// </summary>
	static void Open(Common.LIST_TYPE type)
	{
		Common.gListType = type;
		Play.Load("list");
	}

	/// <summary>
	/// The first row clone keeps the bare name and later ones take an index suffix: Row(0, "text")
	/// gives "ScrollController/row(Clone)/text" and Row(2, "text") gives
	/// "ScrollController/row(Clone)[2]/text".
	/// </summary>
	static string Row(int k, string part)
	{
		return "ScrollController/row(Clone)" + (k == 0 ? "" : "[" + k + "]") + "/" + part;
	}

	/// <summary>
	/// Reads the label on a row's button, which in the shops holds the price, Change or a
	/// placeholder.
	/// </summary>
	static string Caption(int k)
	{
		return Play.Find<Text>(Row(k, "button/Text")).text;
	}

	/// <summary>
	/// The server's update address takes uid, award and name as Base64 of their UTF-8 bytes, built
	/// here.
	/// </summary>
	static string B64(string s)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
	}

	[Fact]
	public void TheVoiceListShowsReadLinesAndHidesTheOthers()
	{
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_VOICE;
		Play.Start("list");
		// The line is marked read only after Start has built the list, so Open rebuilds the list
		// to show the change.
		SaveData.SetMessageC(1);
		Open(Common.LIST_TYPE.LIST_TYPE_VOICE);
		string[] friend = Resources.Load<TextAsset>("text/pokekano_txt_c").text.Split('\n');
		Assert.Equal("？？？", Play.Find<Text>(Row(0, "text")).text);
		Assert.Equal(friend[1].Replace("[NAME]", SaveData.Name), Play.Find<Text>(Row(1, "text")).text);
		Assert.Equal("window_face_c", Play.Find<Image>(Row(1, "icon")).sprite.name);
		Assert.Null(Host.FindPath(Row(1, "button")));
		ScrollController list = Play.Find<ScrollController>("ScrollController");
		Assert.Equal(1, list.list_open_num);
		Assert.Equal(79, list.list_all_num);
		Assert.Equal("Love", Play.Find<Text>("Tab/Button2/Text").text);
		// The Love tab holds 9 lines, none of them read, so its rows run from 0 to 8 and row 9 is
		// absent.
		Play.Run("press Tab/Button2");
		Assert.Equal(0, list.list_open_num);
		Assert.Equal(9, list.list_all_num);
		Assert.Null(Host.FindPath(Row(9, "text")));
	}

	[Fact]
	public void ThePictureShopSellsAfterAConfirmRefusesWhenShortAndChanges()
	{
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_PICTURE;
		Play.Start("list");
		// Row 0 is the picture the save starts with, so it shows Change. Row 1 sells for 50, row 7
		// shows a placeholder, and this mode has no Tab/Button0.
		Assert.Equal("Change", Caption(0));
		Assert.Equal("50", Caption(1));
		Assert.Equal("---", Caption(7));
		Assert.Null(Host.FindPath("Tab/Button0"));

		// Rows 5 and 7 cannot be bought, so each press plays the refusal sound and opens no
		// dialog. Splitting the output on that sound gives three pieces, so it was played twice.
		Play.Run("press " + Row(5, "button"), "press " + Row(7, "button"));
		Assert.Null(Host.FindPath("SelectDialog(Clone)"));
		Assert.Equal(2, Play.Out.ToString().Split("play kyohi").Length - 1);

		Play.Run("press " + Row(1, "button"));
		Assert.Equal("「Classroom」\nbuy it? ", Play.Find<Text>("SelectDialog(Clone)/window/Text").text);
		Play.Run("press SelectDialog(Clone)/window/btnYes");
		Assert.Null(Host.FindPath("SelectDialog(Clone)"));
		// The save starts with 100 KP (the prize test reaches 180 after an 80-point prize), so
		// buying the 50 picture leaves 50.
		Assert.Equal(50, SaveData.KP);
		Assert.True(SaveData.getFlag("Classroom"));
		Assert.Contains("play kounyu", Play.Out.ToString());
		Assert.Equal("Change", Caption(1));

		// A second press on an owned picture selects it instead of buying it. The saved picture
		// changes, and the current-row frame moves from row 0 to row 1.
		Play.Run("press " + Row(1, "button"));
		Assert.Equal("Classroom", SaveData.Picture);
		Assert.Contains("oneshot henkou", Play.Out.ToString());
		Assert.Equal("now_win", Play.Find<Image>(Row(1, "window")).sprite.name);
		Assert.Equal("normal_win", Play.Find<Image>(Row(0, "window")).sprite.name);
	}

	[Fact]
	public void ThePresentShopSellsAndChangesByTab()
	{
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_PRESENT;
		Play.Start("list");
		// Tab 0 lists four outfits at first. The prize outfit joins as row 4 only once its flag is
		// set, as the end of the test shows.
		Assert.Equal("hair", Play.Find<Text>("Tab/Button2/Text").text);
		Assert.Equal("Airy pink Sailor suit", Play.Find<Text>(Row(0, "text")).text);
		Assert.Null(Host.FindPath(Row(4, "text")));

		// The row 1 item of tab 1 costs all of the starting 100 KP. A second press equips it and
		// leaves the dress unchanged.
		Play.Run("press Tab/Button1", "press " + Row(1, "button"), "press SelectDialog(Clone)/window/btnYes");
		Assert.Equal(0, SaveData.KP);
		Play.Run("press " + Row(1, "button"));
		Assert.Equal("Tightly glasses", SaveData.Accessory);
		Assert.Equal("Airy pink Sailor suit", SaveData.Dress);

		Play.Run("press Tab/Button2", "press " + Row(0, "button"), "press SelectDialog(Clone)/window/btnYes", "press " + Row(0, "button"));
		Assert.Equal("Normal color", SaveData.Hair);

		// a prize outfit shows once owned
		SaveData.SetFlag("Pudding Sailor suit", 1);
		Play.Run("press Tab/Button0", "press " + Row(4, "button"));
		Assert.Equal("Pudding Sailor suit", SaveData.Dress);
	}

	[Fact]
	public void TheJapaneseShopsCaptionTheirButtonsInJapanese()
	{
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_PICTURE;
		// The second argument sets Common.lang, so the same rows come out with Japanese captions
		// and dialog text.
		Play.Start("list", "Japanese");
		Assert.Equal("校門", Play.Find<Text>(Row(0, "text")).text);
		Assert.Equal("変更する", Caption(0));
		Assert.Equal("準備中", Caption(7));
		Play.Run("press " + Row(1, "button"));
		Assert.Equal("「教室」\nを購入しますか？", Play.Find<Text>("SelectDialog(Clone)/window/Text").text);
	}

	[Fact]
	public void AnAwardEarnedIsChosenAndShownBesideTheNameInTheRanking()
	{
		// Play.Start skips Common.gameInit for the title scene. The two frames run the title
		// before the counters are set.
		Play.Start("title");
		Play.Run("frames 2");
		SaveData.LoginCount = 7;
		SaveData.ALLKP = 100;
		Open(Common.LIST_TYPE.LIST_TYPE_AWARD);
		ScrollController list = Play.Find<ScrollController>("ScrollController");
		// With 7 logins and 100 total KP, 3 of the 12 awards are open. Row 2 is still hidden, so
		// the open awards are not simply the first three rows.
		Assert.Equal(3, list.list_open_num);
		Assert.Equal(12, list.list_all_num);
		Assert.Equal("？？？", Play.Find<Text>(Row(2, "text")).text);
		Assert.Null(Host.FindPath(Row(2, "button")));
		Assert.Equal("Change", Caption(3));
		// Pressing row 3 saves award id 1003 and pressing row 1 saves id 1, after which row 1
		// carries the current-row frame.
		Play.Run("press " + Row(3, "button"));
		Assert.Equal(1003, SaveData.Award);
		Play.Run("press " + Row(1, "button"));
		Assert.Equal(1, SaveData.Award);
		Assert.Equal("now_win", Play.Find<Image>(Row(1, "window")).sprite.name);

		Play.Load("title");
		Play.Run("frames 2");
		Open(Common.LIST_TYPE.LIST_TYPE_RANKING);
		Play.Run("frames 2");
		// Back on the ranking, the first row shows Regular as the chosen award, with the default
		// name and 0 points.
		Assert.Equal("Regular\n1位 yourname\n0ポイント", Play.Find<Text>(Row(0, "text")).text);
	}

	[Fact]
	public void PrizesAreClaimedOnceAndNothingToClaimShowsOneRow()
	{
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_PRIZE;
		Play.Start("list");
		// With nothing to claim, the list holds a single text row and no button.
		Assert.Equal("受け取れるプライズがありません", Play.Find<Text>(Row(0, "text")).text);
		Assert.Null(Host.FindPath(Row(0, "button")));
		Assert.Null(Host.FindPath(Row(1, "text")));

		SaveData.Ranking = 3;
		// A prize0 value of 1 means earned but not claimed, and Ranking 3 puts the weekly-ranking
		// prize ahead of it.
		PlayerPrefs.SetInt("prize0", 1);
		Open(Common.LIST_TYPE.LIST_TYPE_PRIZE);
		Assert.Equal("週間ランキング3位\n80ポイント\n[受取期限:1週間]", Play.Find<Text>(Row(0, "text")).text);
		Assert.Equal("receive", Caption(0));
		Play.Run("press " + Row(0, "button"));
		// Claiming adds the 80 points to the starting 100, giving 180, and clears Ranking so that
		// prize leaves the list.
		Assert.Equal(180, SaveData.KP);
		Assert.Equal(0, SaveData.Ranking);

		Assert.StartsWith("Pudding Sailor suit set\n", Play.Find<Text>(Row(0, "text")).text);
		Play.Run("press " + Row(0, "button"));
		// Claiming sets prize0 to 2 and grants both items as flags. The row is left with no button
		// and with the off icon.
		Assert.Equal(2, SaveData.getPrize("prize0"));
		Assert.True(SaveData.getFlag("プリンセーラー"));
		Assert.True(SaveData.getFlag("ぷりんちゃん専用カラー"));
		Assert.Null(Host.FindPath(Row(0, "button")));
		Assert.Equal("menu_prize_off", Play.Find<Image>(Row(0, "icon")).sprite.name);
	}

	[Fact]
	public void TheRankingShowsTheServersTopTenWeeklyAndTotal()
	{
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_RANKING;
		Play.Start("list");
		foreach (string[] p in new[] { new[] { "a", "Aoi", "100" }, new[] { "b", "Ben", "50" }, new[] { "a", "Aoi", "130" }, new[] { "b", "Ben", "90" } })
		{
			// Posts the hearts of two players twice each, all at the fixed server time that
			// Play.Start set.
			Play.Server.Handle("/poke/php/update.php?heart=" + p[2] + "&uid=" + B64(p[0]) + "&login=1&award=" + B64("Regular") + "&name=" + B64(p[1]));
		}
		Open(Common.LIST_TYPE.LIST_TYPE_RANKING);
		Play.Run("frames 2");
		// Weekly points are the rise since the first post: Ben's 90 - 50 = 40 ranks above Aoi's
		// 130 - 100 = 30.
		Assert.Equal("Regular\n1位 Ben\n40ポイント", Play.Find<Text>(Row(0, "text")).text);
		Assert.Equal("Regular\n2位 Aoi\n30ポイント", Play.Find<Text>(Row(1, "text")).text);
		// Rows past the two players still appear up to the tenth place, with an empty name and 0
		// points.
		Assert.Equal("\n10位 \n0ポイント", Play.Find<Text>(Row(9, "text")).text);
		// Row 0 gets the first-place icon, and rows 3 and 6 get the generic one.
		Assert.Equal("bottun_Ranking_1", Play.Find<Image>(Row(0, "icon")).sprite.name);
		Assert.Equal("bottun_Ranking_etc", Play.Find<Image>(Row(3, "icon")).sprite.name);
		Assert.Equal("bottun_Ranking_etc", Play.Find<Image>(Row(6, "icon")).sprite.name);
		Assert.Null(Host.FindPath(Row(0, "button")));

		Play.Run("press Tab/Button1", "frames 2");
		// Tab 1 ranks by total, where Aoi's latest 130 leads. There is no third tab.
		Assert.Equal("Regular\n1位 Aoi\n130ポイント", Play.Find<Text>(Row(0, "text")).text);
		Assert.Null(Host.FindPath("Tab/Button2"));
	}

	[Fact]
	public void TheListFrameShowsItsHeaderPlaysMusicFitsTallScreensAndGoesHome()
	{
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_PICTURE;
		Play.Start("list");
		// BGM is changed after Start. The scene is then restarted by hand instead of through
		// Play.Load, so the tall 720 by 1400 screen can be set between the reset and the load.
		SaveData.BGM = 0.5f;
		Host.Reset();
		Scenes.Register();
		Host.SetScreen(720, 1400);
		Application.LoadLevel("list");
		Host.Frame();
		Assert.Contains("image Header header_picture", Play.Screen());
		Assert.Contains("play bgm_list volume 0.50", Play.Out.ToString());
		// On the tall screen the scroll view is 248 taller than its 900 height.
		Assert.Equal(900 + 248, Play.Find<RectTransform>("ScrollView").sizeDelta.y);
		Play.Run("press Header/home");
		// Home leads back to the main scene.
		Play.Until("3dmoe");
	}
}
