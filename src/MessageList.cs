/*
 * Draws a scrollable immediate-mode GUI list screen. Start picks a list-type object from
 * Common.gListType, and the screen forwards tab changes, drawGui and fixedUpdate calls to it. Rows
 * are ListData entries in messageList; each row gets an icon, a label and, for some list types, an
 * action button that buys, equips, receives or changes an item through SaveData. Some buttons open
 * a dialog prefab, and GUI input stays disabled while that prefab exists. The connect coroutine
 * turns a comma-separated ranking reply into ten rows, and Update turns mouse drags or touches
 * into the scroll position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;

public class MessageList : MonoBehaviour
{
	public Vector2 scrollPosition;
	private const int HEADER_SIZE = 194;
	private const int MOB_SIZE = 100;
	/// <summary>
	/// LIST_SIZE is HEADER_SIZE plus MOB_SIZE (194 + 100), the same 294 that OnGUI subtracts from
	/// the screen height.
	/// </summary>
	private const int LIST_SIZE = 294;

	/// <summary>
	/// list_all_num and list_open_num are shown as "open/all" in the score box, which is drawn only
	/// for the voice, prize and award list types.
	/// </summary>
	public int list_all_num;
	public int list_open_num;
	public string longString = string.Empty;

	// UI
	public ArrayList messageList = new ArrayList();
	/// <summary>
	/// Indexed by ListData.icon_index, so every row's index must be in 0..24; ranking rows use only
	/// 0..3.
	/// </summary>
	public Texture[] icon_tex = new Texture[25];

	// Text
	public TextAsset textListA;
	public TextAsset textListB;
	public TextAsset textListC;

	// ELSE CSV
	public TextAsset pictureData;
	public TextAsset dressData;
	public TextAsset prizeData;
	public TextAsset awardData;

	public GameObject dialog;
	public GameObject instance_dialog;
	public GUISkin custom;
	public GUISkin custom2;
	public GUISkin custom_off;
	public GUISkin custom_kp;
	public GUISkin custom_tab;
	public GUISkin custom_buy;
	public GUISkin custom_eq;
	public GUISkin custom_c;
	public GUISkin custom_start;
	public GUISkin custom_code;
	public GUISkin bonus_skin;
	public AudioClip henkou;
	public AudioClip kounyu;
	public AudioClip sselect;
	public AudioClip kyohi;
	public AudioSource sound;

	private float t_x;

	public Texture SomeWhiteTexture;
	public Texture2D NowBox;
	public Texture2D NormalBox;
	public Texture2D NowBtnPicture;
	public Texture2D NowBtnDress;
	public Texture2D NowBtnAward;
	public Texture2D TexFaceA;
	public Texture2D TexFaceB;
	public Texture2D TexFaceC;
	public Texture2D PreJyunbi; // 準備中
	public Texture2D score;
	public Texture2D footer;
	public Texture2D TexPrizeOn;
	public Texture2D TexPrizeOff;
	public Texture2D TexRankingOn;
	public Texture2D TexRankingOff;

	public Font mikaFont;
	public Font normalFont;
	public Font arial;
	public Texture lbg;

	public int select_tab;
	public string[] ToolbarStrings;
	/// <summary>
	/// OnGUI compares this with its previous value each frame and calls list.chgTab only when the
	/// toolbar selection changed.
	/// </summary>
	public int SelectedToolbar;
	/// <summary>
	/// Set to true once connect has rebuilt messageList from a ranking reply.
	/// </summary>
	public bool check;

	/// <summary>
	/// Chosen in Start from Common.gListType; OnGUI, FixedUpdate and the prize button all call into
	/// it.
	/// </summary>
	private AssemblyCSharp.List list;
	/// <summary>
	/// first records that the current drag has already stored its anchor: temp_y is the scroll y
	/// and tempm_y the pointer y at drag start.
	/// </summary>
	private bool first;
	private float temp_y;
	private float tempm_y;
	/// <summary>
	/// Counts Moved touch frames since the last Began touch.
	/// </summary>
	private int time;

	// ランキング用
	public string[] ranking_name = new string[10];
	public string[] ranking_award = new string[10];
	public int[] ranking_value = new int[10];

	/// <summary>
	/// Only the Japanese branch swaps in localized text; other languages keep whatever assets the
	/// inspector assigned. The list type falls back to voice only when none was chosen before this
	/// object wakes.
	/// </summary>
	private void Awake()
	{
		SelectedToolbar = 0;
		if (Common.lang.Equals("Japanese"))
		{
			textListA = (TextAsset)Resources.Load("text_jp/pokekano_txt_a");
			textListB = (TextAsset)Resources.Load("text_jp/pokekano_txt_b");
			textListC = (TextAsset)Resources.Load("text_jp/pokekano_txt_c");
			pictureData = (TextAsset)Resources.Load("text_jp/picture_data");
			dressData = (TextAsset)Resources.Load("text_jp/dress_data");
			prizeData = (TextAsset)Resources.Load("text_jp/prize_data");
			awardData = (TextAsset)Resources.Load("text_jp/award_data");
		}
		if (Common.gListType == Common.LIST_TYPE.LIST_TYPE_NONE)
		{
			Common.gListType = Common.LIST_TYPE.LIST_TYPE_VOICE;
		}
	}

	/// <summary>
	/// Base64 output may contain '+', '/' and '=', and EscapeDataString turns each of these into a
	/// percent escape.
	/// </summary>
	private string encode64(string _str)
	{
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(_str);
		// Escaped, as it goes into a query string.
		return System.Uri.EscapeDataString(System.Convert.ToBase64String(bytes));
	}

	/// <summary>
	/// Tab 0 requests rank_type=1 and every other tab rank_type=0. The UID is sent Base64-encoded
	/// from its UTF-8 bytes and URL-escaped.
	/// </summary>
	public void ServerCommand(int _tab)
	{
		if (_tab == 0)
		{
			// Only the coroutine is started here; the ranking arrays and messageList change later,
			// when the reply arrives.
			StartCoroutine(connect("http://ranking.example/poke/php/getranking.php?" + "&uid=" + encode64(SaveData.UID) + "&rank_type=1"));
		}
		else
		{
			StartCoroutine(connect("http://ranking.example/poke/php/getranking.php?" + "&uid=" + encode64(SaveData.UID) + "&rank_type=0"));
		}
	}

	/// <summary>
	/// An award id is column 1 of a line times 1000, plus the count of non-blank lines before it;
	/// lines of length 0 or 1 (blank or a lone '\r') are skipped and not counted. Returns column 3
	/// of the first line whose id equals SaveData.Award, or an empty string when none matches.
	/// uint.Parse throws if column 1 is not a number.
	/// </summary>
	public string getAward()
	{
		string message = string.Empty;
		int i = 0;
		foreach (string line in awardData.text.Split('\n'))
		{
			if (line.Length <= 1)
			{
				continue;
			}
			string[] list = line.Split(',');
			// Example: the third counted line (i = 2) with column 1 "5" gets id 5002.
			int award = (int)(uint.Parse(list[1]) * 1000u + i);
			if (award == SaveData.Award)
			{
				return list[3];
			}
			++i;
		}
		return message;
	}

	public IEnumerator connect(string url)
	{
		WWW www = new WWW(url);

		yield return www;

		// A failed request or an error page is no ranking.
		if (!string.IsNullOrEmpty(www.error))
		{
			yield break;
		}
		// Fields 0..19 alternate between a name and a score, and fields 20..29 are award texts;
		// parsing stops after field 29. Example: field 7 gives i / 2 = 3, so it is the score of
		// rank 4, and field 23 is ranking_award[3]. int.Parse throws on a non-numeric score field.
		// Ranks the reply does not cover keep their earlier values.
		string strFromByte = System.Text.Encoding.UTF8.GetString(www.bytes);
		int i = 0;
		foreach (string value in strFromByte.Split(','))
		{
			if (i < 20)
			{
				if (i % 2 == 0)
				{
					ranking_name[i / 2] = value;
				}
				else
				{
					ranking_value[i / 2] = int.Parse(value);
				}
			}
			else
			{
				ranking_award[i - 20] = value;
			}
			++i;
			if (i == 30)
			{
				break;
			}
		}
		i = 0;
		while (i < messageList.Count)
		{
			ListData list = (ListData)messageList[i];
			list.name = ranking_name[i];
			list.price = ranking_value[i];
			++i;
		}
		// The list is rebuilt as exactly ten ranking rows, whatever it held before.
		messageList.Clear();
		i = 0;
		while (i < 10)
		{
			ListData list = new ListData();
			// Three lines per row: the award, then rank and name, then score; for example i = 0
			// gives "award\n1位 name\n120ポイント".
			list.name = ranking_award[i] + "\n" + (i + 1) + "位 " + ranking_name[i] + "\n" + ranking_value[i] + "ポイント";
			list.price = ranking_value[i];
			list.icon_index = i;
			// Ranks 1 to 3 use icons 0 to 2, and rank 4 onward all share icon 3.
			if (i > 3)
			{
				list.icon_index = 3;
			}
			list.un_use = false;
			list.price = ranking_value[i];
			messageList.Add(list);
			++i;
		}
		check = true;
	}

	public void Start()
	{
		longString = string.Empty;
		GameObject kano = GameObject.Find("Main Camera");
		kano.GetComponent<AudioSource>().volume = SaveData.BGM;
		sound = GetComponent<AudioSource>();
		// These placeholder names and zero scores show until connect replaces them.
		for (int i = 0; i < ranking_name.Length; ++i)
		{
			ranking_name[i] = "読込中...";
			ranking_value[i] = 0;
		}
		// An empty hair setting is given the default colour, both as an owned flag and as the
		// equipped value.
		if (SaveData.Hair == string.Empty)
		{
			SaveData.SetFlag("ノーマルカラー", 1);
			SaveData.Hair = "ノーマルカラー";
		}
		switch (Common.gListType)
		{
		case Common.LIST_TYPE.LIST_TYPE_VOICE:
			list = new AssemblyCSharp.ListVoice();
			break;
		case Common.LIST_TYPE.LIST_TYPE_AWARD:
			list = new AssemblyCSharp.ListAward();
			break;
		case Common.LIST_TYPE.LIST_TYPE_PICTURE:
			list = new AssemblyCSharp.ListPicture();
			break;
		case Common.LIST_TYPE.LIST_TYPE_PRESENT:
			list = new AssemblyCSharp.ListPresent();
			break;
		case Common.LIST_TYPE.LIST_TYPE_PRIZE:
			list = new AssemblyCSharp.ListPrize();
			break;
		case Common.LIST_TYPE.LIST_TYPE_RANKING:
			list = new AssemblyCSharp.ListRanking();
			break;
		case Common.LIST_TYPE.LIST_TYPE_CUSTOM:
			list = new AssemblyCSharp.ListCustom();
			break;
		default:
			print("ERROR!");
			break;
		}
		print("LIST_TYPE:" + Common.gListType);
		// Must run after the switch, because the chosen object is created there.
		list.Start();
		custom2.label.fixedHeight = 146f;
		custom2.label.fixedWidth = 768f;
		// Centres the 640-wide row boxes; for example, a screen 1080 wide gives a left margin of
		// (1080 - 640) / 2 = 220.
		custom.box.margin.left = (Screen.width - 640) / 2;
		custom_off.box.margin.left = (Screen.width - 640) / 2;
		scrollPosition.x = 0f;
		scrollPosition.y = 0f;
	}

	/// <summary>
	/// Opens a full-screen GUILayout area that stays open through the toolbar and scroll view;
	/// OnGUI closes it with EndArea, both at its end and on its early return.
	/// </summary>
	private void OnGUIHeader()
	{
		GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
		if ((bool)custom2)
		{
			GUI.skin = custom2;
			custom2.label.fixedWidth = Screen.width;
		}
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(string.Empty);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}

	/// <summary>
	/// Returns false only when it has just instantiated the dialog; OnGUI then closes its open
	/// layout groups and stops drawing for that frame. Buttons are placed absolutely at y = 90 +
	/// count * 150, so the third row's (count 2) button sits at y 390.
	/// </summary>
	private bool OnGuiListButton(Common.LIST_TYPE _type, ListData data, int count)
	{
		switch (_type)
		{
		case Common.LIST_TYPE.LIST_TYPE_PICTURE:
		case Common.LIST_TYPE.LIST_TYPE_PRESENT:
			if ((bool)custom_buy)
			{
				GUI.skin = custom_buy;
				// An item whose SaveData flag is not set shows its price. A negative price marks
				// an item that is not available: its label is a placeholder text and it can never
				// be bought.
				if (!SaveData.getFlag(data.name))
				{
					string button_text2 = string.Empty;
					if (data.price < 0)
					{
						string text = "---";
						if (Common.lang.Equals("Japanese"))
						{
							text = "準備中";
						}
						button_text2 = text;
					}
					else
					{
						button_text2 = string.Empty + data.price;
					}
					if (GUI.Button(new Rect(Screen.width / 2 + 30, 90 + count * 150, 200f, 50f), button_text2))
					{
						// A price from 0 up to the current KP opens the purchase dialog; any other
						// price, including a negative one, plays the refusal sound.
						if (data.price <= SaveData.KP && data.price >= 0)
						{
							if (!instance_dialog)
							{
								string eyen = "\nbuy it? ";
								if (Common.lang.Equals("Japanese"))
								{
									eyen = "\nを購入しますか？";
								}
								// The dialog prefab reads its text, item key and KP cost from
								// these Common statics, so all three must be set before
								// Instantiate.
								Common.gDialogMessage = "「" + data.name + "」" + eyen;
								Common.gDialogKey = data.name;
								Common.gDialogKp = data.price;
								instance_dialog = (GameObject)Instantiate(dialog);
								return false;
							}
						}
						else
						{
							sound.clip = kyohi;
							SaveData.playSe(sound);
						}
					}
				}
				else
				{
					string text = "Change";
					if (Common.lang.Equals("Japanese"))
					{
						text = "変更する";
					}
					if (GUI.Button(new Rect(Screen.width / 2 + 30, 90 + count * 150, 200f, 50f), text))
					{
						sound.clip = henkou;
						SaveData.playVoice(sound);
						if (Common.gListType == Common.LIST_TYPE.LIST_TYPE_PICTURE)
						{
							SaveData.Picture = data.name;
						}
						else
						{
							// select_tab 0 equips a dress, 2 equips hair, and any other value
							// equips an accessory.
							if (select_tab == 0)
							{
								SaveData.Dress = data.name;
							}
							else if (select_tab == 2)
							{
								SaveData.Hair = data.name;
							}
							else
							{
								SaveData.Accessory = data.name;
							}
						}
					}
				}
			}
			break;
		case Common.LIST_TYPE.LIST_TYPE_PRIZE:
			if ((bool)custom_buy && data.price > 0)
			{
				GUI.skin = custom_buy;
				string button_text2 = "receive";
				if (Common.lang.Equals("Japanese"))
				{
					button_text2 = "受け取る";
				}
				if (GUI.Button(new Rect(Screen.width / 2 + 30, 90 + count * 150, 200f, 50f), button_text2))
				{
					// Type 1 adds the price to KP, resets SaveData.Ranking and saves PlayerPrefs;
					// type 2 marks the prize with value 2. Any other type changes nothing before
					// the tab reload.
					if (data.type == 1)
					{
						SaveData.AddKp(data.price);
						SaveData.Ranking = 0;
						PlayerPrefs.Save();
					}
					else if (data.type == 2)
					{
						SaveData.SetPrize("prize" + data.prize_id, 2);
					}
					list.chgTab(0);
				}
			}
			break;
		case Common.LIST_TYPE.LIST_TYPE_AWARD:
			if ((bool)custom_buy && data.price > 0)
			{
				GUI.skin = custom_buy;
				string text = "Change";
				if (Common.lang.Equals("Japanese"))
				{
					text = "変更する";
				}
				if (GUI.Button(new Rect(Screen.width / 2 + 30, 90 + count * 150, 200f, 50f), text))
				{
					// The award is stored before getAward runs, so the dialog key is the text of
					// the newly chosen award; -9999 as the KP value goes to the dialog with it.
					SaveData.Award = data.prize_id;
					if (!instance_dialog)
					{
						Common.gDialogMessage = "\n変更をツイッターにシェアしますか？";
						Common.gDialogKey = getAward();
						Common.gDialogKp = -9999;
						instance_dialog = (GameObject)Instantiate(dialog);
						return false;
					}
				}
			}
			break;
		}
		return true;
	}

	private void OnGUI()
	{
		// While a dialog exists every control drawn this frame is disabled, so no row or tab can
		// be clicked behind it.
		if ((bool)instance_dialog)
		{
			GUI.enabled = false;
		}
		else
		{
			GUI.enabled = true;
		}
		OnGUIHeader();
		if ((bool)custom_tab)
		{
			GUI.skin = custom_tab;
			if (Screen.width < 600)
			{
				GUI.skin.toggle.fixedWidth = Screen.width / 3 - 10;
				GUI.skin.button.fixedWidth = Screen.width / 3 - 10;
			}
		}
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		int temp = SelectedToolbar;
		SelectedToolbar = GUILayout.Toolbar(SelectedToolbar, ToolbarStrings);
		if (temp != SelectedToolbar)
		{
			list.chgTab(SelectedToolbar);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		if ((bool)custom)
		{
			GUI.skin = custom;
		}
		// Scroll view height: for example, a screen 1136 high gives 1136 - 294 - 10 = 832, or 722
		// for the voice, prize and award types, which also draw the score box.
		int space = Screen.height - 294 - 10;
		if (Common.gListType == Common.LIST_TYPE.LIST_TYPE_VOICE || Common.gListType == Common.LIST_TYPE.LIST_TYPE_PRIZE || Common.gListType == Common.LIST_TYPE.LIST_TYPE_AWARD)
		{
			space -= 110;
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, false, GUILayout.Width(Screen.width), GUILayout.Height(space));
		if (list != null)
		{
			list.drawGui();
		}
		// Rows are 640 wide, or the screen width minus 20 when the screen is 640 or narrower.
		int box_width = 640;
		if (Screen.width <= box_width)
		{
			box_width = Screen.width - 20;
		}
		int count = 0;
		foreach (ListData list in messageList)
		{
			// Rows marked un_use are drawn with the custom_off skin and get no label or action
			// button.
			if (list.un_use)
			{
				if ((bool)custom_off)
				{
					GUI.skin = custom_off;
					GUILayout.BeginHorizontal("box");
					GUI.skin.button.normal.background = (Texture2D)icon_tex[list.icon_index];
					if (Screen.width <= 640)
					{
						GUI.skin.box.fixedWidth = box_width;
					}
				}
			}
			else
			{
				if ((bool)custom)
				{
					GUI.skin = custom;
					if (Common.gListType == Common.LIST_TYPE.LIST_TYPE_VOICE)
					{
						GUI.skin.label.font = mikaFont;
					}
					else
					{
						GUI.skin.label.font = normalFont;
					}
				}
				// The box background marks the row as current when its name equals any equipped
				// picture, dress, accessory or hair, or, in the award list, when its prize_id
				// equals the stored award.
				if (SaveData.Picture.Equals(list.name) || SaveData.Dress.Equals(list.name) || SaveData.Accessory.Equals(list.name) || SaveData.Hair.Equals(list.name) || (SaveData.Award == list.prize_id && Common.gListType == Common.LIST_TYPE.LIST_TYPE_AWARD))
				{
					GUI.skin.box.normal.background = NowBox;
				}
				else
				{
					GUI.skin.box.normal.background = NormalBox;
				}
				if (Screen.width < 640)
				{
					GUI.skin.box.fixedWidth = box_width;
					GUI.skin.label.fixedWidth = box_width - 180;
				}
				else
				{
					GUI.skin.box.fixedWidth = box_width;
					GUI.skin.label.fixedWidth = box_width - 180;
				}
				GUILayout.BeginHorizontal("box");
				// A negative price swaps the row icon for the PreJyunbi texture.
				if (list.price < 0)
				{
					GUI.skin.button.normal.background = PreJyunbi;
				}
				else
				{
					GUI.skin.button.normal.background = (Texture2D)icon_tex[list.icon_index];
				}
				if (GUILayout.Button(string.Empty))
				{
				}
				if (Common.gListType == Common.LIST_TYPE.LIST_TYPE_PICTURE || Common.gListType == Common.LIST_TYPE.LIST_TYPE_PRESENT || Common.gListType == Common.LIST_TYPE.LIST_TYPE_AWARD)
				{
					custom.label.fixedWidth = 450f;
				}
				GUILayout.Label(list.name);
				if (!OnGuiListButton(Common.gListType, list, count))
				{
					// Closes the row, the scroll view and the header's area before leaving.
					GUILayout.EndHorizontal();
					GUILayout.EndScrollView();
					GUILayout.EndArea();
					return;
				}
				string now_name = string.Empty;
				bool flag = false;
				if (Common.gListType == Common.LIST_TYPE.LIST_TYPE_PICTURE)
				{
					now_name = SaveData.Picture;
					custom_eq.button.normal.background = NowBtnPicture;
					custom_eq.button.onNormal.background = NowBtnPicture;
					custom_eq.button.hover.background = NowBtnPicture;
				}
				else if (Common.gListType == Common.LIST_TYPE.LIST_TYPE_PRESENT)
				{
					if (select_tab == 0)
					{
						now_name = SaveData.Dress;
					}
					else if (select_tab == 1)
					{
						now_name = SaveData.Accessory;
					}
					else
					{
						now_name = SaveData.Hair;
					}
					custom_eq.button.normal.background = NowBtnDress;
					custom_eq.button.onNormal.background = NowBtnDress;
					custom_eq.button.hover.background = NowBtnDress;
				}
				else if (Common.gListType == Common.LIST_TYPE.LIST_TYPE_AWARD)
				{
					if (list.prize_id == SaveData.Award)
					{
						flag = true;
					}
					now_name = "AAAAAAAA";
					custom_eq.button.normal.background = NowBtnPicture;
					custom_eq.button.onNormal.background = NowBtnPicture;
					custom_eq.button.hover.background = NowBtnPicture;
				}
				// The equipped marker is an absolute 120×120 button drawn at x = Screen.width / 2
				// + basex. A screen 1080 wide gives x = 220, the same as the centred box margin; a
				// screen 480 wide gives x = 0. Its y is count * 150.
				if (now_name.Length > 0 || flag)
				{
					if (now_name == list.name || flag)
					{
						GUI.skin = custom_eq;
						int basex;
						if (Screen.width < 640)
						{
							basex = -Screen.width / 2;
						}
						else
						{
							basex = -320;
						}
						GUI.Button(new Rect(Screen.width / 2 + basex, 0 + count * 150, 120f, 120f), string.Empty);
					}
				}
				if ((bool)custom)
				{
					GUI.skin = custom;
				}
			}
			// Closes the row box for both used and unused rows.
			GUILayout.EndHorizontal();
			count++;
		}
		GUILayout.EndScrollView();
		GUILayout.EndArea();
		GUI.depth = 20;
		if ((bool)custom2)
		{
			GUI.skin = custom2;
		}
		if (Common.gListType == Common.LIST_TYPE.LIST_TYPE_VOICE || Common.gListType == Common.LIST_TYPE.LIST_TYPE_PRIZE || Common.gListType == Common.LIST_TYPE.LIST_TYPE_AWARD)
		{
			custom2.box.normal.background = score;
			Font backf = custom2.box.font;
			custom2.box.font = arial;
			// The count is drawn in arial, then the skin's previous font is restored so other
			// boxes keep theirs; the footer fills the bottom 100 pixels.
			GUI.Box(new Rect(0f, Screen.height - 200, Screen.width, 100f), string.Empty + list_open_num + "/" + list_all_num);
			custom2.box.normal.background = footer;
			custom2.box.font = backf;
			GUI.Box(new Rect(0f, Screen.height - 100, Screen.width, 100f), string.Empty);
		}
		else
		{
			GUI.Box(new Rect(0f, Screen.height - 100, Screen.width, 100f), string.Empty);
		}
	}

	private void FixedUpdate()
	{
		if (list != null)
		{
			list.fixedUpdate();
		}
	}

	private void Update()
	{
		// The Android back key plays the select sound and loads the "3dmoe" scene with a white
		// fade of 0.5.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			sound.clip = sselect;
			SaveData.playSe(sound);
			LoadTransition.Load("3dmoe", 0.5f, SomeWhiteTexture, Color.white);
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			// The first press of a drag stores the anchor once; from then on, scroll y is the
			// stored scroll y plus the pointer's travel. Example: anchor scroll 300 and pointer
			// 500, pointer now at 560, gives scroll y 360. Scroll x is set to the raw pointer x.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				time = 0;
				t_x = Input.GetTouch(0).position.x;
				if (!first)
				{
					temp_y = scrollPosition.y;
					tempm_y = Input.mousePosition.y;
					first = true;
				}
				scrollPosition.x = t_x;
				scrollPosition.y = temp_y + (Input.mousePosition.y - tempm_y);
			}
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				first = false;
			}
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				t_x = Input.mousePosition.x;
				time++;
				scrollPosition.x = t_x;
				scrollPosition.y = temp_y + (Input.mousePosition.y - tempm_y);
			}
		}
		else if (Input.GetMouseButton(0))
		{
			if (!first)
			{
				temp_y = scrollPosition.y;
				tempm_y = Input.mousePosition.y;
				first = true;
			}
			t_x = Input.mousePosition.x;
			scrollPosition.x = t_x;
			scrollPosition.y = temp_y + (Input.mousePosition.y - tempm_y);
		}
		else
		{
			first = false;
		}
	}
}
