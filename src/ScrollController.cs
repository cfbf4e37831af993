/*
 * Builds a scrolling list of rows from messageList for whichever list screen was chosen before the
 * scene loaded. Awake loads the data text assets and takes the text_jp versions when the language
 * is Japanese. Start picks a List subclass from Common.gListType, links it back through Parent,
 * labels the tab buttons and builds the rows. chgTab and refresh pass a tab to the list object and
 * rebuild. connect fills messageList from a ranking server response instead and rebuilds the same
 * way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class ScrollController : MonoBehaviour
{
	[SerializeField]
	private RectTransform prefab;

	private List list;
	
	public ArrayList messageList = new ArrayList();

	public AudioClip henkou;
	public AudioClip kounyu;
	public AudioClip sselect;
	public AudioClip kyohi;
	public AudioSource sound;

	public int select_tab;
	public int list_all_num;
	public int list_open_num;

	public TextAsset textListA;
	public TextAsset textListB;
	public TextAsset textListC;

	public TextAsset pictureData;
	public TextAsset dressData;
	public TextAsset prizeData;
	public TextAsset awardData;

	public Texture2D TexRankingOn;
	public Texture2D TexRankingOff;

	public Sprite[] icon_tex = new Sprite[25];
	public Sprite now_win;
	public Sprite normal_win;

	public string[] ToolbarStrings;
	public int    SelectedToolbar;

	public 		GameObject 	Tab;
	public 		string[] 	TabString;
	
	
	public	string[]	ranking_name = new string[10];
	public	string[]	ranking_award = new string[10];
	public	int[]		ranking_value = new int[10];
	
	
	void Awake()
	{
		textListA = (TextAsset)Resources.Load ("text/pokekano_txt_a");
		textListB = (TextAsset)Resources.Load ("text/pokekano_txt_b");
		textListC = (TextAsset)Resources.Load ("text/pokekano_txt_c");

		pictureData = (TextAsset)Resources.Load ("text/picture_data");
		dressData = (TextAsset)Resources.Load ("text/dress_data");
		prizeData = (TextAsset)Resources.Load ("text/prize_data");
		awardData = (TextAsset)Resources.Load ("text/award_data");

		if(Common.lang.Equals("Japanese")){

			textListA = (TextAsset)Resources.Load ("text_jp/pokekano_txt_a");
			textListB = (TextAsset)Resources.Load ("text_jp/pokekano_txt_b");
			textListC = (TextAsset)Resources.Load ("text_jp/pokekano_txt_c");
			pictureData = (TextAsset)Resources.Load ("text_jp/picture_data");
			dressData = (TextAsset)Resources.Load ("text_jp/dress_data");
			prizeData = (TextAsset)Resources.Load ("text_jp/prize_data");
			awardData = (TextAsset)Resources.Load ("text_jp/award_data");
		}
		
	}

	void Start()
	{
		
		// Sets the main camera's audio volume from the saved BGM level, then plays background
		// music through this object's own AudioSource.
		GameObject _gameObject = GameObject.Find("Main Camera");
		AudioSource _source = _gameObject.GetComponent<AudioSource>();
		_source.volume = SaveData.BGM;
		

		sound = GetComponent<AudioSource>();
		SaveData.playBGM(sound);

		
		switch(Common.gListType){
		case Common.LIST_TYPE.LIST_TYPE_VOICE:	list = new ListVoice();		break;
		case Common.LIST_TYPE.LIST_TYPE_AWARD:	list = new ListAward();		break;
		case Common.LIST_TYPE.LIST_TYPE_PICTURE:list = new ListPicture();	break;
		case Common.LIST_TYPE.LIST_TYPE_PRESENT:list = new ListPresent();	break;
		case Common.LIST_TYPE.LIST_TYPE_PRIZE:	list = new ListPrize();		break;
		case Common.LIST_TYPE.LIST_TYPE_RANKING:list = new ListRanking();	break;
		case Common.LIST_TYPE.LIST_TYPE_CUSTOM:list = new ListCustom();	break;

		default:
			print ("ERROR!");
			break;
		}

		print ("ListType:"+Common.gListType);



		list.Parent = this;
		list.Start();
		

		int _cnt = 0;

		// Tab buttons are matched in order, because _cnt only advances when a child named Button0,
		// Button1 and so on is found. Buttons beyond TabString's length are hidden: with two
		// strings and Button0 to Button3, Button2 and Button3 disappear.
		foreach(Transform child in Tab.transform) {
			if(child.name == "Button"+(_cnt)){
				Text _text = child.GetComponentInChildren<Text>();

				if(TabString.Length>_cnt){
					_text.text = ""+TabString[_cnt];
				}
				else{
					child.gameObject.SetActive(false);
				}
				_cnt++;
			}
		}

		createList();
	}
	
	public void chgTab(int tab)
	{
		list.chgTab(tab);
		createList();
	}

	public	void refresh()
	{
		list.chgTab(select_tab);
		createList();			
	}
	
	public bool connected;
	
	void createList(){
		
		int _cnt = 0;
		
		// Destroy takes effect at the end of the frame, so the old rows are removed without
		// disturbing this loop over the children.
		foreach (Transform child in transform) {
			GameObject.Destroy(child.gameObject);
		}


		
		foreach(ListData _data in messageList) {
			RectTransform _instance = Instantiate(prefab);
			_instance.SetParent(transform, false);
			
			Image _btn_image = null;
			Image _icon_image = null;
			// The prefab's children are found by name: window gets the frame sprite, icon gets the
			// icon, and button is set up by the list object and hidden when hide_btn is set.
			foreach(Transform _child2 in _instance.transform){
				switch(_child2.name){
				case "window": _btn_image = _child2.GetComponent<Image>();	break;
				case "icon":	_icon_image = _child2.GetComponent<Image>();	break;
				case "button":
					Button _btn = _child2.GetComponent<Button>();
					Text _button_text = _child2.GetComponentInChildren<Text>();
					list.createBtn(_btn, _button_text, _data);
					if(_data.hide_btn)_child2.gameObject.SetActive(false);
					break;
				}
				
			}
			Text _text = _instance.GetComponentInChildren<Text>();

			if(_data.un_use){
				_text.text = "？？？";
				_icon_image.sprite = icon_tex[3];
			}else{
				// A row is highlighted with now_win when its name is any saved picture, dress,
				// accessory or hair choice, or, on the award list only, when its prize_id equals
				// the saved award.
				if(SaveData.Picture.Equals(_data.name) ||
				   SaveData.Dress.Equals(_data.name) ||
				   SaveData.Accessory.Equals(_data.name) ||
				   SaveData.Hair.Equals(_data.name) ||
				   ((SaveData.Award==_data.prize_id) && (Common.gListType == Common.LIST_TYPE.LIST_TYPE_AWARD))){
					
					print ("data:"+_data.name+":"+SaveData.Picture);
					_btn_image.sprite = now_win;
				}
				else{
					
					
					_btn_image.sprite = normal_win;
				}
				
				_text.text = _data.name;
			}
			// Runs for every row, including unused ones, so it replaces the icon set for them
			// above.
			_icon_image.sprite = icon_tex[_data.icon_index];
			
			
			
			_cnt++;
		}
	}
	
	
	
	static Dictionary<string,int> bb;
	
	public	IEnumerator connect(string url){
		
		
		connected = false;
		WWW www = new WWW(url);
		yield return www;
		// A failed request or an error page leaves the list empty and connected false.
		if(!string.IsNullOrEmpty(www.error))yield break;
		string strFromByte = System.Text.Encoding.UTF8.GetString(www.bytes);
		
		int _cnt = 0;
		// The reply is comma-separated. Fields 0 to 19 alternate name and score for ten places
		// (field 5 is the score at index 2), fields 20 to 29 are award texts, and reading stops at
		// field 30. int.Parse throws on a non-numeric score.
		foreach(string _line in  strFromByte.Split(',')){
			if(_cnt < 20){
				if((_cnt % 2)==0){
					ranking_name[_cnt/2] = _line;
				}
				else{
					ranking_value[(_cnt/2)] = int.Parse(_line);
				}
			}
			else{
				ranking_award[_cnt-20] = _line;
			}
			_cnt++;
			if(_cnt == 30)break;
		}
		messageList.Clear();
		
		// Builds ten rows, each a three-line label of award, place and name, and score. The icon
		// index equals the place index for the first four rows and is 3 after that, and buttons
		// are hidden.
		for(int _cnt2=0;_cnt2<10;_cnt2++){
			ListData _data = new ListData();
			
			_data.name = ""+ranking_award[_cnt2]+"\n"+(_cnt2+1)+"位 "+ranking_name[_cnt2]+"\n"+ranking_value[_cnt2]+"ポイント";
			_data.price = ranking_value[_cnt2];
			
			_data.icon_index = _cnt2;
			
			if( _cnt2 > 3 ){
				_data.icon_index = 3;
			}
			_data.un_use = false;
			_data.price = ranking_value[_cnt2];
			_data.hide_btn = true;
			
			messageList.Add(_data);
		}
		createList();

		// Set only after the rows are built, so it signals a completed load.
		connected = true;
		
	}
	
	
	string encode64(string _str)
	{
		//変換したいBase64にデータをバイト型に変換する
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(_str);
		//バイト型からbase64の文字を作成する、クエリに載せるのでエスケープする
		return  System.Uri.EscapeDataString(System.Convert.ToBase64String(bytes));
	}

	IEnumerator wait(float waitTime){
		yield return new WaitForSeconds(waitTime);
	}
	/// <summary>
	/// Tab 0 requests rank_type 1 and any other tab requests rank_type 0. The UID is Base64-encoded
	/// and URL-escaped.
	/// </summary>
	public	void	ServerCommand(int _tab){
		if(_tab == 0){
			StartCoroutine(connect("http://ranking-server.example/poke/php/getranking.php?&uid="+encode64(SaveData.UID)+"&rank_type=1"));
		}
		else{
			StartCoroutine(connect("http://ranking-server.example/poke/php/getranking.php?&uid="+encode64(SaveData.UID)+"&rank_type=0"));
		}
	}
	
	
}
