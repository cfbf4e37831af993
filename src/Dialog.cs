/*
 * Shows a yes/no window titled with Common.gDialogMessage and destroys itself on either answer,
 * leaving the choice in Common.gDialog. On yes it also spends Common.gDialogKp from SaveData.KP,
 * sets the flag named by Common.gDialogKey and plays the voice clip, unless gDialogKp is -9999.
 */
using UnityEngine;


public class Dialog : MonoBehaviour
{
	public GUISkin custom;
	public AudioSource voiceSound;

	public Rect windowRect = new Rect(Screen.width / 2 - 300, Screen.height /2 - 150, 600 , 300);

	/**
	 * 初期化
	 */
	private void Start()
	{
		windowRect.x = (float)(Screen.width / 2 - 300);
		windowRect.y = (float)(Screen.height /2 - 230);
		windowRect.width = 600;
		windowRect.height = 460;
		// Needs an object named "bg" with an AudioSource, whose clip the yes button plays.
		voiceSound = GameObject.Find ("bg").GetComponent<AudioSource>();
	}

	private void OnGUI()
	{
		if (custom)
		{
			GUI.skin = custom;
		}	

		windowRect = GUI.Window(0, windowRect, DoMyWindow, Common.gDialogMessage );
	}
	
	void DoMyWindow(int windowID) {

		if (GUI.Button (new Rect (20 , 130 , 560 , 150) ,"はい") ) {
			Common.gDialog = true;
			Destroy(gameObject);

			if (Common.gDialogKp != -9999) {
				SaveData.KP -= Common.gDialogKp;
				SaveData.SetFlag (Common.gDialogKey, 1);
				SaveData.playVoice(voiceSound);
			}
		}

		if (GUI.Button (new Rect (20 , 290 , 560 , 150) ,"いいえ") ) {
			Common.gDialog = false;
			Destroy(gameObject);
		}
	}
	
	/**
	 * 崩壊
	 */
	private void OnDestroy()
	{
	}
			
}
