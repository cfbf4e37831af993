/*
 * Draws one large start button. Pressing it clears the player name when it still equals the
 * default text. It then opens the tutorial scene when the tuto preference is 1, or otherwise
 * counts a login (stopping at 10,000,000) and loads the 3dmoe scene. Finally it plays a greeting
 * voice chosen by the hour.
 */
using System;
using UnityEngine;

public class StartButton : MonoBehaviour
{
	public GUISkin custom;
	public AudioClip asa;
	public AudioClip hiru;
	public AudioClip yoru;
	
	
	public	Texture		SomeWhiteTexture;
	
	void Start ()
	{
		
	}
	
	void OnGUI(){
		if( custom ){
			GUI.skin = custom;
		}
		
		if(GUI.Button(new Rect(Screen.width/2-125,Screen.height/2+140,250,250),"")){
			
			string _cmp = "yourname";
			
			if(Common.lang.Equals("Japanese")){
				_cmp = "あなたの名前";
			}
			
			if(SaveData.Name.Equals(_cmp)){
				SaveData.Name = "";
			}
			
			if(PlayerPrefs.GetInt("tuto")==1){
				LoadTransition.Load ("tutorial", 0.5f, SomeWhiteTexture, Color.white);
			}
			else{
				

				if(SaveData.LoginCount<10000000)SaveData.LoginCount++;
				LoadTransition.Load ("3dmoe", 0.5f, SomeWhiteTexture, Color.white);
			}
			
			
			
			AudioSource _s = GetComponent<AudioSource>();
			
			long _num = System.DateTime.Now.Hour;
			// Hours 0–5 and 19–23 use yoru, 6–11 use asa and 12–18 use hiru.
			if( _num < 6 || _num > 18 ){
				
				_s.clip = yoru;
			}
			else if( _num < 12 ){
				_s.clip = asa;
				
			}else{
				_s.clip = hiru;
				
			}
			
			SaveData.playVoice(_s);
		}
	}
}
