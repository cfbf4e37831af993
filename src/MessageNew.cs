/*
 * Shows one message popup. Initialize picks a line by category and index, inserts the player name,
 * marks the line read, sets the window and face sprites, adds KP with a floating KP prefab, and
 * shows a "new" badge on unread lines. After Initialize, FixedUpdate counts frames: at frame 10 it
 * plays a random voice for the category, and past endframe the object deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MessageNew : BaseBehaviour
{
	public TextAsset textListA;
	public TextAsset textListB;
	public TextAsset textListC;
	public Texture2D love;
	public GameObject effect;
	public GameObject kp_parent;
	public AudioSource voiceSound;
	private int bonus_count;
	private int bonus_kp;
	private int kp_value;
	public Font fontNormal;
	private Color color;

	/// <summary>
	/// -1 means idle; Initialize sets it to 0, which starts the count that isDraw and FixedUpdate
	/// read.
	/// </summary>
	private int frame = -1;
	private string text = string.Empty;
	private int endframe = 200;

	private string message = string.Empty;
	public int cat;
	private bool firstflag;
	public bool reset;
	// UIやエフェクトなど
	private Image m_img;
	public GameObject m_text_object;
	public GameObject m_icon_object;
	public GameObject m_new_object;

	private void Awake()
	{
		if (Common.lang.Equals("Japanese"))
		{
			textListA = (TextAsset)Resources.Load("text_jp/pokekano_txt_a");
			textListB = (TextAsset)Resources.Load("text_jp/pokekano_txt_b");
			textListC = (TextAsset)Resources.Load("text_jp/pokekano_txt_c");
		}
		else
		{
			textListA = (TextAsset)Resources.Load("text/pokekano_txt_a");
			textListB = (TextAsset)Resources.Load("text/pokekano_txt_b");
			textListC = (TextAsset)Resources.Load("text/pokekano_txt_c");
		}
	}

	public void Start()
	{
		text = string.Empty;
		m_img = GetComponent<Image>();
		color = new Color(1, 1, 1, 1f);
	}

	/// <summary>
	/// Category 0 reads list C, 1 reads list B and 2 reads list A, and _id is a 0-based line index.
	/// firstflag keeps the read state from before this call. An index past the end, or any other
	/// category, returns the fallback text; any other category also leaves firstflag true.
	/// </summary>
	public string getTextData(int _cat, int _id)
	{
		int index = 0;
		firstflag = true;
		switch (_cat)
		{
		case 0:
			firstflag = SaveData.GetMessageC(_id);
			foreach (string line in textListC.text.Split('\n'))
			{
				if (index == _id)
				{
					SaveData.SetMessageC(index);
					return line;
				}
				++index;
			}
			break;
		case 1:
			firstflag = SaveData.GetMessageB(_id);
			foreach (string line in textListB.text.Split('\n'))
			{
				if (index == _id)
				{
					SaveData.SetMessageB(index);
					return line;
				}
				++index;
			}
			break;
		case 2:
			firstflag = SaveData.GetMessageA(_id);
			foreach (string line in textListA.text.Split('\n'))
			{
				if (index == _id)
				{
					SaveData.SetMessageA(index);
					return line;
				}
				++index;
			}
			break;
		}
		return "がんばって！";
	}

	public void Initialize(int _cat, int _id)
	{
		frame = 0;
		string text = getTextData(_cat, _id);
		message = text.Replace("[NAME]", SaveData.Name);
		cat = _cat;
		Image img = GetComponent<Image>();
		Image iconimg = m_icon_object.GetComponent<Image>();
		// KP per message: 5 for category 2, 2 for category 1, and 1 for any other category.
		int kp = 1;
		if (cat == 1)
		{
			kp = 2;
			img.sprite = Resources.Load<Sprite>("List/window_message_B");
			iconimg.sprite = Resources.Load<Sprite>("List/window_face_b");
		}
		else if (cat == 2)
		{
			kp = 5;
			img.sprite = Resources.Load<Sprite>("List/window_message_A");
			iconimg.sprite = Resources.Load<Sprite>("List/window_face_a");
		}
		else
		{
			img.sprite = Resources.Load<Sprite>("List/window_message_C");
			iconimg.sprite = Resources.Load<Sprite>("List/window_face_c");
		}
		if(kp > 0){
			setBonus(kp);
		}
		// The new badge shows on a line never read before; getTextData set firstflag before marking it read.
		m_new_object.SetActive(!firstflag);
		setText(message);
		reset = true;
	}

	private int chkBonus()
	{
		return 10;
	}

	// メッセージの設定
	private void setText(string mes)
	{
		Text text_component = m_text_object.GetComponent<Text>();
		text_component.text = mes;
	}

	/// <summary>
	/// Adds _value to KP. If LoveChance is positive it adds _value again and lowers LoveChance by
	/// twice _value; for example, 5 with LoveChance 30 gives 10 KP and leaves LoveChance at 20. The
	/// KP prefab appears at anchored position (200, -100) and is destroyed after 2.5 seconds.
	/// </summary>
	public void setBonus(int _value)
	{
		SaveData.AddKp(_value);
		if (SaveData.LoveChance > 0)
		{
			SaveData.AddKp(_value);
			SaveData.LoveChance -= _value * 2;
		}
		bonus_kp = _value;

		// KPプレハブを生成
		GameObject kp_prefab = (GameObject)Resources.Load("prefab/KP");
		GameObject kp = GameObject.Instantiate(kp_prefab) as GameObject;
		kp.SetActive(true);
		kp.transform.SetParent(kp_parent.transform);
		RectTransform rt = kp.GetComponent<RectTransform>();
		Vector3 pos = rt.anchoredPosition;
		Debug.Log("pos:" + pos);
		pos.x = 200;
		pos.y = -100;
		rt.anchoredPosition = pos;

		Destroy(kp, 2.5f);
	}

	/// <summary>
	/// True from frame 0 through endframe, and false while idle at -1.
	/// </summary>
	public bool isDraw()
	{
		if (frame > endframe || frame < 0)
		{
			return false;
		}
		return true;
	}

	public void FixedUpdate()
	{
		if (frame == 10)
		{
			setVoice(1);
		}
		if (frame >= 0)
		{
			frame++;
		}
		if (frame > (endframe))
		{
			if (bonus_count > 0)
			{
				bonus_count--;
			}
			this.gameObject.SetActive(false);
		}
	}

	private bool setVoice(int type)
	{
		if (type < 0)
		{
			return false;
		}
		text = message;
		int count = 0;
		string filename = string.Empty;
		switch (cat)
		{
		case 0:
			// The integer Random.Range excludes its maximum, so categories 0 and 1 pick clips 0 to
			// 8 and category 2 picks clips 0 to 6; playback is skipped when no clip loads.
			count = UnityEngine.Random.Range(0, 9);
			filename = "voice_new/voice_c_0" + count;
			break;
		case 1:
			count = UnityEngine.Random.Range(0, 9);
			filename = "voice_new/voice_b_0" + count;
			break;
		case 2:
			count = UnityEngine.Random.Range(0, 7);
			filename = "voice_new/voice_a_0" + count;
			break;
		default:
			break;
		}
		AudioClip ac = null;
		ac = (AudioClip)Resources.Load(filename);
		if (ac != null)
		{
			voiceSound.clip = ac;
			SaveData.playVoice(voiceSound);
		}
		return true;
	}
}
