/*
 * Main-menu controller built on Menu. It finds the object named "icon" and, while that Icon has
 * not started, draws a bottom-right button that starts its "Init" coroutine. A full-width bottom
 * banner opens an external store page. Once the Icon has started, the Android back key or,
 * elsewhere, a right click calls its OnDestroy and plays the sound effect.
 */
using UnityEngine;

public class MenuInfo : AssemblyCSharp.Menu
{
	public MenuInfo ()
	{
	}
	
	public GameObject menuText;
	public GameObject Icon;

	public bool off;
	public GUISkin banner;

	public GUISkin custom;
	public Texture SomeWhiteTexture;

	public override void Start(){
		base.Start();
		// Update and OnGUI read Icon's component every call, so an object named "icon" must exist
		// when Start runs.
		this.Icon = GameObject.Find("icon");
		SomeWhiteTexture = (Texture)Resources.Load("back_menu1");
		off=false;
	}

	public override void OnGUI(){
		if(custom) GUI.skin = custom;

		Icon iconObj = this.Icon.GetComponent<Icon>();
		if(!iconObj.IsStart){
			if (GUI.Button(new Rect(Screen.width-140,Screen.height - SetViewScale(240,1.0f),130f,130f), string.Empty)) {
				SaveData.playSe(GetComponent<AudioSource>());
				iconObj.StartCoroutine("Init");
				// Arms the Android back-key close handled in Update.
				off = true;
			}
		}

		GUI.depth=20;
		if(banner) GUI.skin = banner;
			if (GUI.Button(new Rect(0,Screen.height - SetViewScale(100,1.0f),Screen.width,SetViewScale(100,1.0f)), string.Empty)) {
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
			}

	}

	public override void Update(){
		base.Update ();
		Icon iconObj = this.Icon.GetComponent<Icon>();

		if(iconObj.IsStart){
			if (Application.platform == RuntimePlatform.Android)
			{
				// GetKey stays true while held; clearing off lets a single press close the icon
				// only once.
				if(off && Input.GetKey(KeyCode.Escape)){
					off = false;
					iconObj.OnDestroy();
					SaveData.playSe(GetComponent<AudioSource>());
				}
			}else{
				if(Input.GetMouseButtonDown(1)){
					iconObj.OnDestroy();
					SaveData.playSe(GetComponent<AudioSource>());
				}
			}
		}
	}

	public override void UpdateIn(){
	}
	
	public override void UpdateOut(){
	}
}
