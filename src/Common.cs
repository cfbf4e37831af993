/*
 * Holds shared game state and helpers as static members. Header reads the list type to pick its
 * banner, and Dialog reads and writes the dialog fields. The class also holds the item structs and
 * lists and the display language. The static constructor picks lang from SaveData.LANG. gameInit
 * then uses lang to seed PlayerPrefs with Japanese or English item names on first run, so flags
 * set later must use keys in that language. The other helpers shift coordinates by half the screen
 * size and convert strings to and from Base64 through UTF-8.
 */
using System;
using System.Collections;
using UnityEngine;

public static class Common
{
	// 初期KP
	private static int INIT_KP = 100;

	public enum LIST_TYPE
	{
		LIST_TYPE_NONE,
		LIST_TYPE_VOICE,
		LIST_TYPE_AWARD,
		LIST_TYPE_PICTURE,
		LIST_TYPE_PRESENT,
		LIST_TYPE_PRIZE,
		LIST_TYPE_RANKING,
		LIST_TYPE_CUSTOM,
		LIST_TYPE_MAX,
	}


	public struct Picture
	{
		public uint category;
		public int price;
		public string name;
		public Picture(uint _cat,int _price,string _name)
		{
			category = _cat;
			price = _price;
			name = _name;
		}
	}

	public struct Dress
	{
		public uint category;
		public int price;
		public string name;
		public bool view_flag;
		public Dress( uint _cat,int _price,string _name , int _view )
		{
			category = _cat;
			price = _price;
			name = _name;
			// Only a value of exactly 1 sets view_flag; 0, 2 or -1 all give false.
			view_flag = ( _view == 1 ) ? true : false;
		}

	}

	public struct Award
	{
		public uint category;
		public uint type;
		public string name;
		public string conf;
		public int value;
		public int id;
		public Award( uint _cat , uint _type , string _name, string _conf , int _v,int _id)
		{
			category = _cat;
			name = _name;
			type = _type;
			conf = _conf;
			value = _v;
			id = _id;
		}
	}

	// メッセージウィンドウ用
	public static LIST_TYPE gListType = LIST_TYPE.LIST_TYPE_NONE;

	public static bool gDialog = false;
	public static string gDialogMessage = string.Empty;
	public static string gDialogKey = string.Empty;
	/// <summary>
	/// KP that Dialog subtracts from SaveData.KP on "yes"; the value -9999 makes Dialog skip the
	/// charge, the flag and the voice.
	/// </summary>
	public static int gDialogKp = 0;

	public static int KP = 0;

	public static string UID = string.Empty;

	public static ArrayList Pictures = new ArrayList();
	public static ArrayList Dresses = new ArrayList();
	public static ArrayList Awards = new ArrayList();


	public static string lang;

	////////// static constructor //////////
	static Common(){
		lang = Application.systemLanguage.ToString(); 
		// lang is first set from the system language and then set again here. LANG 0 keeps the
		// system language, 2 forces "Japanese", and any other value, including 1, gives "English".
		// An unset LANG reads 0.
		if(  SaveData.LANG == 0)
			lang = Application.systemLanguage.ToString(); 
		else if( SaveData.LANG == 2)
			lang = "Japanese";
		else
			lang = "English";
	}

	public static void gameInit()
	{
		// Runs only while "init" reads 0, which is also what a missing key returns; setting it to
		// 1 below makes later calls do nothing.
		if ( PlayerPrefs.GetInt ("init") == 0)
		{
			if( lang.Equals("Japanese") ){
				// DeleteAll wipes every saved preference, LANG included, before the defaults are
				// written.
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetInt ("init", 1);
				PlayerPrefs.SetInt ("tuto", 1);
				PlayerPrefs.SetInt ("KP", INIT_KP);
				SaveData.LoginCount = 0;
				SaveData.ALLKP = 0;
				
				SaveData.Picture = "校門";
				SaveData.Dress = "エアリーピンクセーラー";
				
				SaveData.SetFlag ("校門", 1);
				
				SaveData.SetFlag ("すっぴん", 1);
				
				SaveData.SetFlag ("エアリーピンクセーラー", 1);
				SaveData.SetFlag ("ブルーレモンセーラー", 0);
				SaveData.SetFlag ("チョコチップセーラー", 0);
				SaveData.SetFlag ("ラズベリーセーラー", 0);
				
				SaveData.SetFlag ("キリットメガネ", 0);
				
				SaveData.Accessory = "すっぴん";
				SaveData.Hair = string.Empty;
				
				SaveData.Volume = 1.0f;
				SaveData.SE = 1.0f;
				SaveData.BGM = 1.0f;
				SaveData.VOICE = 1.0f;
				
				SaveData.Name = "あなたの名前";
			}else{
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetInt ("init", 1);
				PlayerPrefs.SetInt ("tuto", 1);
				PlayerPrefs.SetInt ("KP", INIT_KP);
				
				SaveData.Picture = "School gate";
				SaveData.Dress = "Airy pink Sailor suit";
				
				SaveData.SetFlag ("School gate", 1);
				
				SaveData.SetFlag ("No makeup", 1);
				SaveData.SetFlag ("Airy pink Sailor suit", 1);
				SaveData.SetFlag ("Tightly glasses", 0);
				
				SaveData.Accessory = "No makeup";
				SaveData.Hair = string.Empty;
				
				SaveData.Volume = 1.0f;
				SaveData.SE = 1.0f;
				SaveData.BGM = 1.0f;
				SaveData.VOICE = 1.0f;
				
				SaveData.LoginCount = 0;
				SaveData.ALLKP = 0;
				SaveData.Name = "yourname";
			}

			// Clears the words that SaveData.SetMessageA/B/C and GetMessageA/B/C use. A and B get
			// three words each, covering ids 0 to 95, and C gets nine, covering ids 0 to 287.
			PlayerPrefs.SetInt( "MESA0" , 0 );
			PlayerPrefs.SetInt( "MESA1" , 0 );
			PlayerPrefs.SetInt( "MESA2" , 0 );
			
			PlayerPrefs.SetInt( "MESB0" , 0 );
			PlayerPrefs.SetInt( "MESB1" , 0 );
			PlayerPrefs.SetInt( "MESB2" , 0 );
			
			PlayerPrefs.SetInt( "MESC0" , 0 );
			PlayerPrefs.SetInt( "MESC1" , 0 );
			PlayerPrefs.SetInt( "MESC2" , 0 );
			PlayerPrefs.SetInt( "MESC3" , 0 );
			PlayerPrefs.SetInt( "MESC4" , 0 );
			PlayerPrefs.SetInt( "MESC5" , 0 );
			PlayerPrefs.SetInt( "MESC6" , 0 );
			PlayerPrefs.SetInt( "MESC7" , 0 );
			PlayerPrefs.SetInt( "MESC8" , 0 );
		}
	}

	/**
	 * UIの縦座標をシーンの座標に変換
	 */
	public static int H2S(int pos)
	{
		// Adds half the screen height. For a 1080-pixel screen, H2S(-540) gives 0 and S2H(0) gives
		// -540, so the two undo each other.
		return pos + (Screen.height / 2) ;
	}
	
	/**
	 * シーンの縦座標をUIの座標に変換
	 */
	public static int S2H(int pos)
	{
		return pos - (Screen.height / 2);
	}
	
	/**
	 * UIの横座標をシーンの座標に変換
	 */
	public static int W2S(int pos)
	{
		// Same shift on the horizontal axis: with a 1920-pixel width, W2S(0) is 960 and S2W(960)
		// is 0.
		return pos + (Screen.width / 2);
	}
	
	/**
	 * シーンの横座標をUIの座標に変換
	 */
	public static int S2W(int pos)
	{
		return pos - (Screen.width / 2);
	}

	public static string encode64(string _str){
		// Text becomes UTF-8 bytes before Base64, so decode64 must read UTF-8 to get the same
		// string back; SaveData.AwardText stores its value this way.
		byte[] encbuff = System.Text.Encoding.UTF8.GetBytes(_str);
		return System.Convert.ToBase64String(encbuff);
	}
	
	public static string decode64(string _str){
		// Throws FormatException when the input is not valid Base64.
		byte[] decbuff = System.Convert.FromBase64String(_str);
		return System.Text.Encoding.UTF8.GetString(decbuff);
	}
}
