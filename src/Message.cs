/*
 * Shows one line of dialogue as a timed overlay and awards points for it. Initialize picks a line
 * from one of three text lists by category and id, replaces [NAME] with the saved name, awards
 * points through setBonus, and starts a frame counter at 0. FixedUpdate advances that counter. At
 * frame 10 it copies the line into the displayed text and plays a random voice clip. OnGUI reads
 * the counter to fade the window in and out, zoom the background, reveal the text character by
 * character and animate the point badge.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Message : BaseBehaviour {

	public TextAsset textListA;
	public TextAsset textListB;
	public TextAsset textListC;

	public Texture2D rankA;
	public Texture2D rankB;
	public Texture2D rankC;

	public Texture2D gamenA;
	public Texture2D gamenB;
	public Texture2D gamenC;

	public Texture2D winA;
	public Texture2D winB;
	public Texture2D winC;

	public Texture2D kpA;
	public Texture2D kpB;
	public Texture2D kpC;
	public Texture2D love;

	public GameObject effect;
	public AudioSource voiceSound;

	private string bonus_text = string.Empty;
	private int frame = 0;
	private string text = string.Empty;
	private int endframe = 200;
	private string message = string.Empty;
	public GUISkin custom;
	public GUISkin bonus_skin;
	public GUISkin kp_skin;
	private int bonus_count = 0;
	private int bonus_kp = 0;
	private int kp_count = 0;
	private int kp_value = 0;
	public Font fontNormal;
	private Color color;
	private int rank = 0;
	public int cat = 0;
	private bool firstflag;
	public bool reset = false;


	void Awake()
	{
		// When this test fails, the lists set on the component are used as they are.
		if (Common.lang.Equals("Japanese")) 
		{
			textListA = Resources.Load("text_jp/pokekano_txt_a") as TextAsset;
			textListB = Resources.Load("text_jp/pokekano_txt_b") as TextAsset;
			textListC = Resources.Load("text_jp/pokekano_txt_c") as TextAsset;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// A negative frame keeps isDraw false and makes OnGUI skip the message window until
		// Initialize sets frame to 0.
		frame = -1;
		text = string.Empty;
		color = new Color(1,1,1,1);
	}
		
	public string getTextData(int _cat, int _id)
	{
		int i = 0;
		// firstflag holds SaveData's answer for this id, read before the Set call below records
		// it. It stays true for categories other than 0 to 2.
		firstflag = true;
		rank = _cat;
		switch(_cat)
		{
		case 0:
			firstflag = SaveData.GetMessageC(_id);
			// Returns line number _id of the split text. An id past the last line falls through to
			// the default string below.
			foreach (var lin in textListC.text.Split('\n')) 
			{
				if( i == _id )
				{
					SaveData.SetMessageC(i);
					return lin;
				}
				i++;
			}
			break;
		case 1:
			firstflag = SaveData.GetMessageB(_id);
			foreach (var lin in textListB.text.Split('\n')) 
			{
				if( i == _id )
				{
					SaveData.SetMessageB(i);
					return lin;
				}
				i++;
			}
			break;
		case 2:
			firstflag = SaveData.GetMessageA(_id);
			foreach (var lin in textListA.text.Split('\n')) 
			{
				if( i == _id )
				{
					SaveData.SetMessageA(i);
					return lin;
				}
				i++;
			}
			break;
		}
		return "がんばって！";
	}

	public void Initialize(int _cat, int _id)
	{
		frame = 0;
		string str = getTextData (_cat, _id);
		message = str.Replace(@"[NAME]", SaveData.Name);
		cat = _cat;

		// Category 0 gives 1 point, 1 gives 2 and 2 gives 5. Any other value keeps 1.
		int bonus = 1;
		if (cat == 1) {
			bonus = 2;
		}
		if (cat == 2) {
			bonus = 5;
		}
		if( bonus > 0 )
		{
			setBonus(bonus);
		}

		reset = true;
	}

	private int chkBonus()
	{
		bonus_text = "「最初の会話」";
		return 10;
	}

	public void setBonus(int _value)
	{
		SaveData.AddKp(_value);
		if (SaveData.LoveChance > 0) 
		{
			SaveData.AddKp(_value);
			// With LoveChance > 0 the award is doubled and LoveChance drops by twice the value.
			// For _value 5 and LoveChance 12, this adds 10 points and leaves LoveChance at 2.
			SaveData.LoveChance -= _value*2;
		}
		bonus_kp = _value;
		kp_value = _value;
		// OnGUI counts this down once per call to animate the badge.
		kp_count = 120;
	}
		
	public bool isDraw()
	{
		// True only while frame is between 0 and endframe (200).
		if (frame > endframe || frame < 0) {
			return false;
		}
		return true;
	}


	public void FixedUpdate()
	{
		// The text and voice start at frame 10, which is also where the fade-in alpha reaches 0.
		if (frame == 10) {
			setMessage (1);
		}
		// Once started, frame keeps rising past endframe, and from then on the remaining
		// bonus_count frames are spent.
		if (frame >= 0) {
			frame++;
		}
		if (frame > endframe || frame < 0) {
			if( bonus_count > 0 )
				bonus_count--;
		}
	}


	private void chgTexture()
	{
		switch (rank) {
		case 2:
			custom.button.normal.background = rankA;
			custom.button.onHover.background = rankA;
			custom.button.onNormal.background = rankA;
			custom.button.hover.background = rankA;
			break;
		case 1:
			custom.button.normal.background = rankB;
			custom.button.onHover.background = rankB;
			custom.button.onNormal.background = rankB;
			custom.button.hover.background = rankB;
			break;
		case 0:
			custom.button.normal.background = rankC;
			custom.button.onHover.background = rankC;
			custom.button.onNormal.background = rankC;
			custom.button.hover.background = rankC;
			break;
		}
	}

	public void OnGUI()
	{
		if (frame > endframe || frame < 0) {
			if( bonus_count > 0 )
			{
				GUI.skin = bonus_skin;
				if( bonus_count > 180  )
				{
					// The box slides in from the right by the square of the frames above 180. At
					// 190 it sits 100 px right of center.
					int a = bonus_count - 180;
					a *= a;
					GUILayout.BeginArea(new Rect(Screen.width/2 - 320 + a,Screen.height/2-123,640,246));
				}
				else if( bonus_count < 20  )
				{
					int a = 20 - bonus_count;
					a *= a;
					GUILayout.BeginArea(new Rect(Screen.width/2 - 320 - a,Screen.height/2-123,640,246));
				}
				else
				{
					GUILayout.BeginArea(new Rect(Screen.width/2 - 320,Screen.height/2-123,640,246));
				}
				GUILayout.Box("\n"+bonus_text+"\n☆BONUS☆\n"+bonus_kp+" を手に入れた！");
				GUILayout.EndArea();
			}
			return;

		}

		if (custom) 
		{
			custom.box.normal.textColor = new Color(1,1,1,1);
			if( frame < 20 || frame > endframe-10 ){
				if( frame < 20 ){
					// Alpha rises by 0.1 per frame from frame 10, so it is 0.5 at frame 15. Near
					// the end it falls from 1 to 0 as frame goes from 190 to 200.
					color.a = (frame-10)*0.1f;
				}
				if( frame > endframe-10){
					color.a = (endframe-frame)*0.1f;
				}
				GUI.color = color;
			}
			GUI.skin = custom;

		}


		chgTexture();
		
		switch (cat) 
		{
		case 0:
			custom.label.normal.background = null;
			custom.box.normal.background = winC;
			break;
		case 1:
			custom.label.normal.background = gamenB;
			custom.box.normal.background = winB;
			break;
		case 2:
			custom.label.normal.background = gamenA;
			custom.box.normal.background = winA;
			break;
		}
		// The background grows by 2 px on every side per frame. At frame 50 it covers -100,-100 to
		// the screen size plus 200.
		GUI.Label(new Rect ( -frame*2,-frame*2,Screen.width+frame*4,Screen.height+frame*4),string.Empty);

		if(frame > 10 && frame < endframe)
		{
			int width = 640;
			if( Screen.width < width )
			{
				width = Screen.width;
				custom.box.fixedWidth = width;
			}
			GUILayout.BeginArea(new Rect(Screen.width/2 - width/2, Screen.height - 400, width, 150));
			if(frame > 15 )
			{
				// Shows one more character every two frames: frame 35 shows 10, clamped to the
				// text length.
				int len = (frame-15)/2;
				if( len > text.Length )
				{
					len = text.Length;
				}
				GUILayout.Box(text.Substring(0,len));
				GUI.Button(new Rect( 0,0,150,150),string.Empty);
			}
			GUILayout.EndArea();

			
		}
		// The badge texture follows the award from Initialize: 5 uses kpA, 2 uses kpB, and
		// anything else uses kpC.
		if (kp_value == 5) {
			kp_skin.label.normal.background = kpA;
		} else if (kp_value == 2) {
			kp_skin.label.normal.background = kpB;
		} 
		else {
			kp_skin.label.normal.background = kpC;
		}
		GUI.skin = kp_skin;
		// Drawn only when SaveData returned false for this id in getTextData.
		if (!firstflag) {
			GUI.Box(new Rect ( Screen.width/2-320,Screen.height - 400, 160+12+1,150),string.Empty);

		}
		if (kp_count > 0) {
			float zoom = 0;
			float rand_x = 0;
			float rand_y = 0;
			if (kp_count > 70) {
				// zoom equals kp_count minus 70. At 120 it is 50, so the badge spans 300x223 from
				// (100,-30) and shrinks to 200x123 by count 70.
				zoom = (kp_count - 70)/2f;
				zoom = zoom*2;
			}
			if (kp_count < 70 && 60 < kp_count ) {
				// The integer overload excludes the maximum, so the jitter is -2 to 1 px while the
				// count is 61 to 69.
				rand_x = UnityEngine.Random.Range (-2,2);
				rand_y = UnityEngine.Random.Range (-2,2);
			}
			GUI.Label (new Rect (150-zoom+rand_x, 20-zoom+rand_y, 200+zoom*2,123+zoom*2), string.Empty);
			if (SaveData.LoveChance > 0) {
				kp_skin.label.normal.background = love;
				GUI.Label (new Rect (150-zoom+rand_x, 20-zoom+rand_y, 200+zoom*2,123+zoom*2), string.Empty);
			}
			kp_count--;
		}
	}
		

	private bool setMessage( int type )
	{
		if (type < 0) {
			return false;
		}
		text = message;
		int rand = 0;
		string fileName = string.Empty;
		switch (cat) {
		case 0:
			// Integer Range excludes the upper bound, so categories 0 and 1 pick clips 0 to 8 and
			// category 2 picks 0 to 6.
			rand = UnityEngine.Random.Range (0, 9);
			fileName = @"voice_new/voice_c_0"+ rand;
			break;
		case 1:
			rand = UnityEngine.Random.Range (0, 9);
			fileName = @"voice_new/voice_b_0"+ rand;
			break;
		case 2:
			rand = UnityEngine.Random.Range (0, 7);
			fileName = @"voice_new/voice_a_0"+ rand;
			break;

		default:
			break;
		}

		AudioClip voice = null;
		voice = (AudioClip)Resources.Load (fileName);

		// The AudioSource is looked up by object name on every call and replaces the field's
		// value. The clip is set and played only if loading found it.
		voiceSound = GameObject.Find ("voice1").GetComponent<AudioSource> ();
		if (voice != null) 
		{
			voiceSound.clip = voice;
			SaveData.playVoice (voiceSound);
		}

		return true;
	}


}
