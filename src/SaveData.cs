/*
 * Wraps PlayerPrefs so each property reads or writes its own key on every access, with no cached
 * copy. Unset keys read as 0, 0.0 or an empty string. Items are stored as one flag per name, and
 * message ids as bits packed into 32-bit words. The audio helpers apply a stored volume before
 * playing. SetPrize grants rewards when a prize is set to 2, and AddKp raises both current and
 * lifetime KP.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class SaveData
{
	public static int Ranking{
		get{ return PlayerPrefs.GetInt("RankWeek");}
		set{ PlayerPrefs.SetInt("RankWeek",value); }
	}

	public static int InfoText{
		get{ return PlayerPrefs.GetInt("InfoText");}
		set{ PlayerPrefs.SetInt("InfoText",value); }
	}

	public static int LoveChance{
		get{ return PlayerPrefs.GetInt("LoveChance");}
		set{ PlayerPrefs.SetInt("LoveChance",value); }
	}

	public static int RushA{
		get{ return PlayerPrefs.GetInt("RushA");}
		set{ PlayerPrefs.SetInt("RushA",value); }
	}

	public static int RushB{
		get{ return PlayerPrefs.GetInt("RushB");}
		set{ PlayerPrefs.SetInt("RushB",value); }
	}

	public static int RushC{
		get{ return PlayerPrefs.GetInt("RushC");}
		set{ PlayerPrefs.SetInt("RushC",value); }
	}

	public static string Picture{
		get{ return PlayerPrefs.GetString("Picture");}
		set{ PlayerPrefs.SetString("Picture",value); }
	}

	public static string Dress{
		get{ return PlayerPrefs.GetString("Dress");}
		set{ PlayerPrefs.SetString("Dress",value); }
	}

	public static string Hair{
		get{ return PlayerPrefs.GetString("Hair");}
		set{ PlayerPrefs.SetString("Hair",value); }
	}

	public static string Accessory{
		get{ return PlayerPrefs.GetString("Accessory");}
		set{ PlayerPrefs.SetString("Accessory",value); }
	}

	public static int Award{
		get{ return PlayerPrefs.GetInt("Award");}
		set{ PlayerPrefs.SetInt("Award",value);}
	}

	/// <summary>
	/// Shares the "Award" key with the Award property but stores the text as Base64 through
	/// Common.encode64.
	/// </summary>
	public static string AwardText{
		get{ return Common.decode64( PlayerPrefs.GetString("Award"));}
		set{ PlayerPrefs.SetString("Award",Common.encode64(value));}
	}

	public static float SE{
		get{ return PlayerPrefs.GetFloat("SE");}
		set{ PlayerPrefs.SetFloat("SE",value);}
	}

	public static void playSe(AudioSource src)
	{
		// The stored SE level is read on every call, so a changed setting applies the next time a
		// sound plays.
		src.volume = PlayerPrefs.GetFloat("SE");
		src.Play();
	}

	public static float BGM{
		get{ return PlayerPrefs.GetFloat("BGM");}
		set{ PlayerPrefs.SetFloat("BGM",value);}
	}

	public static void playBGM(AudioSource src)
	{
		src.volume = PlayerPrefs.GetFloat("BGM");
		src.Play();
	}
	
	public static float VOICE{
		get{ return PlayerPrefs.GetFloat("VOICE");}
		set{ PlayerPrefs.SetFloat("VOICE",value);}
	}

	public static void playVoice(AudioSource src)
	{
		src.volume = PlayerPrefs.GetFloat("VOICE");
		// Plays the source's own clip through PlayOneShot at the stored VOICE level.
		src.PlayOneShot( src.clip );
	}

	
	public static void SetMessageA(int _id){
		// An id picks a key and a bit: id 37 gives word 37/32 = 1, so key "MESA1", and bit 37 % 32
		// = 5. The word is OR-ed, so bits already set stay set.
		int _num = _id/32;
		PlayerPrefs.SetInt("MESA"+_num,PlayerPrefs.GetInt("MESA"+_num) | (1 << (_id % 32))  );
	}
	public static void SetMessageB(int _id){
		int _num = _id/32;
		PlayerPrefs.SetInt("MESB"+_num,PlayerPrefs.GetInt("MESB"+_num) | (1 << (_id % 32))  );
	}
	public static void SetMessageC(int _id){
		int _num = _id/32;
		PlayerPrefs.SetInt("MESC"+_num,PlayerPrefs.GetInt("MESC"+_num) | (1 << (_id % 32))  );
	}
	
	public static bool GetMessageA(int _id){
		int _num = _id/32;
		Int32 _flag = PlayerPrefs.GetInt("MESA"+_num);
		// Tests only the one bit, and a word never written reads 0, giving false. Bit 31 makes the
		// int negative, which the != 0 test still handles.
		if( ((1 << (_id % 32)) & _flag) != 0)
			return true;
		return false;
	}
	public static bool GetMessageB(int _id){
		int _num = _id/32;
		Int32 _flag = PlayerPrefs.GetInt("MESB"+_num);
		if( ((1 << (_id % 32)) & _flag) != 0)
			return true;
		return false;
	}
	public static bool GetMessageC(int _id){
		int _num = _id/32;
		Int32 _flag = PlayerPrefs.GetInt("MESC"+_num);
		if( ((1 << (_id % 32)) & _flag) != 0)
			return true;
		return false;
	}

	public static int LANG{
		get{ return PlayerPrefs.GetInt("LANG");}
		set{ PlayerPrefs.SetInt("LANG",value); }
	}

	
	public static float Volume{
		get{ return PlayerPrefs.GetFloat("Volume");}
		set{ PlayerPrefs.SetFloat("Volume",value);}
	}

	public static string Name{
		get{ return PlayerPrefs.GetString("Name");}
		set{ PlayerPrefs.SetString("Name",value);}
	}

	public static int KP{
		get{ return PlayerPrefs.GetInt("KP");}
		set{ PlayerPrefs.SetInt("KP",value);}
	}

	public static int ALLKP{
		get{ return PlayerPrefs.GetInt("ALLKP");}
		set{ PlayerPrefs.SetInt("ALLKP",value);}
	}

	public static int LoginCount{
		get{ return PlayerPrefs.GetInt("LoginCount");}
		set{ PlayerPrefs.SetInt("LoginCount",value);}
	}

	public static string UID{
		get{ return PlayerPrefs.GetString("UID");}
		set{ PlayerPrefs.SetString("UID",value);}
	}

	private static Dictionary<string,int> prize;

	public static bool getFlag( string key )
	{
		// Any stored value above 0 counts as set; a missing key or 0 reads false.
		return ( PlayerPrefs.GetInt( key ) > 0 );
	}

	public static void SetFlag(string key, int _value)
	{
		PlayerPrefs.SetInt( key , _value );
	}

	public static int getPrize(string key)
	{
		return PlayerPrefs.GetInt( key );
	}

	public static void SetPrize(string key , int _value)
	{
		PlayerPrefs.SetInt( key , _value );
		// Rewards are granted each time a prize is set to 2, so repeating the call with 2 grants
		// them again. prize1 adds 100 KP through AddKp.
		if( _value == 2 ){
			switch( key ){
			case "prize0":
				SetFlag( "ぷりんちゃん専用カラー" , 1);
				SetFlag( "プリンセーラー" , 1);
				break;
			case "prize1":
				AddKp(100);
				break;
			}
		}
		
		// Save writes pending preferences to storage right away.
		PlayerPrefs.Save();
	}

	public static void AddKp( int _kp )
	{
		ALLKP += _kp;
		// Only lifetime ALLKP is capped: 99999950 plus 100 stores 99999999, while current KP gets
		// the full 100.
		if( ALLKP > 99999999 )
			ALLKP = 99999999;
		KP += _kp;
	}


}
