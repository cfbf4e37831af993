/*
 * Dresses the character model from saved choices and keeps it animated. Start finds the parts by
 * object name and shows the accessory only if the saved accessory matches its localized name. It
 * then sets the body and hair textures from dressData. LateUpdate pins the accessory to the head
 * after animation has moved it, and FixedUpdate starts a random idle clip whenever none is
 * playing.
 */
using System;
using UnityEngine;

public class ModelAnimation : MonoBehaviour
{
	
	public Texture[] texs;
	public Texture[] hair_texs;
	public Texture[] hair_mae_texs;
	public TextAsset dressData;
	public Material test;
	
	GameObject body;
	GameObject acs;
	GameObject atama;
	GameObject kami1;
	GameObject kami2;
	GameObject acce;
	
	void LateUpdate()
	{
		if(atama && acce){
			Transform trs = atama.transform;
			acce.transform.rotation = trs.rotation;
			Vector3 _scale = new Vector3(2.206501f,1.584399f,2.417314f);
			Vector3 _scale2 = new Vector3(13.5f*_scale.x,13.5f*_scale.y,13.5f*_scale.z);

			acce.transform.Rotate(new Vector3(253,270,180));
			Vector3 _setPos = trs.TransformPoint(new Vector3(-0.053f,0.09f,0.002f));
			Vector3 _ref = new Vector3(180.0f,270.0f,180.0f);
			acce.transform.position = Vector3.SmoothDamp(transform.position,_setPos,ref _ref,0);
			acce.transform.localScale = _scale2;
		}
	}
	void Start ()
	{
		
		if(!body)body = GameObject.Find("body");
		if(!acs)acs = GameObject.Find("acs");
		if(!atama)atama = GameObject.Find("atama");
		if(!kami1)kami1 = GameObject.Find("kami1");
		if(!kami2)kami2 = GameObject.Find("kami2");
		if(!acce)acce = GameObject.Find("megane");

		if(acce){
			string _cmp = "Tightly glasses";

			if(Common.lang.Equals("Japanese")){
				_cmp = "キリットメガネ" ;
			}



			if(SaveData.Accessory.Equals(_cmp)){
				acce.SetActiveRecursively(true);
			}
			else{
				acce.SetActiveRecursively(false);
			}
		}





		if(Common.lang.Equals("Japanese")){
			dressData =  (TextAsset)Resources.Load ("text_jp/dress_data");
		}
		int _cnt = 0;
		foreach(string _line in dressData.text.Split('\n')){
			string[] _account = _line.Split(',');
						
			if(SaveData.Dress.Equals(_account[1])){
				body.GetComponent<Renderer>().material.mainTexture = texs[_cnt];
				acs.GetComponent<Renderer>().material.mainTexture = texs[_cnt];
				break;
			}
			if(int.Parse(_account[0])==0)_cnt++;
			
		}
		
		_cnt = 0;
		// The same scan for hair counts category-2 lines instead; it does not stop at a match, and
		// index or material errors are swallowed by the catch.
		foreach(string _line in dressData.text.Split('\n')){
			string[] _account = _line.Split(',');
			
			
			if(SaveData.Hair == _account[1]){
				Debug.Log ("i:"+_cnt);
				try{
					kami1.GetComponent<Renderer>().materials[0].mainTexture = hair_texs[_cnt];
					kami1.GetComponent<Renderer>().materials[1].mainTexture = hair_mae_texs[_cnt];
				}catch(Exception) {
				}
			}
			
			if(int.Parse(_account[0])==2)_cnt++;
			
		}
		
	}
	
	
	void FixedUpdate()
	{

		if(!GetComponent<Animation>().isPlaying){
			if(UnityEngine.Random.Range(0,2)<1){
				GetComponent<Animation>().CrossFade("idle1");
			}
			else{
				GetComponent<Animation>().CrossFade("idle0");
			}

		}
		else{
			
		}
	}

		
}
