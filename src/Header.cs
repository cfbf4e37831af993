/*
 * Sets this object's Image sprite once at Start from Common.gListType. VOICE through CUSTOM map to
 * m_sprite indexes 0 to 6, so the array needs seven sprites in that order, and NONE or MAX only
 * prints an error. eventHome loads the "3dmoe" scene through LoadTransition, passing 0.5f,
 * SomeWhiteTexture and white.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * ヘッダー
 */
public class Header : MonoBehaviour {

	public Sprite[] m_sprite;
	public Texture SomeWhiteTexture;

	// Use this for initialization
	private void Start () {
	
		Image _img = GetComponent<Image>();
		
		switch (Common.gListType)
		{
		case Common.LIST_TYPE.LIST_TYPE_VOICE:
			_img.sprite = m_sprite[0];
			break;
		case Common.LIST_TYPE.LIST_TYPE_AWARD:
			_img.sprite = m_sprite[1];
			break;
		case Common.LIST_TYPE.LIST_TYPE_PICTURE:
			_img.sprite = m_sprite[2];
			break;
		case Common.LIST_TYPE.LIST_TYPE_PRESENT:
			_img.sprite = m_sprite[3];
			break;
		case Common.LIST_TYPE.LIST_TYPE_PRIZE:
			_img.sprite = m_sprite[4];
			break;
		case Common.LIST_TYPE.LIST_TYPE_RANKING:
			_img.sprite = m_sprite[5];
			break;
		case Common.LIST_TYPE.LIST_TYPE_CUSTOM:
			_img.sprite = m_sprite[6];
			break;
		default:
			print ("ERROR!");
			break;
		}	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void eventHome(){
		
		
		
		LoadTransition.Load("3dmoe", 0.5f, SomeWhiteTexture, Color.white);
	}
}
