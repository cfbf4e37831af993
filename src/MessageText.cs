/*
 * Shows a line of dialogue in a GUI box at the bottom of the screen and reveals it one character
 * at a time. Start picks a line through setMessageFromID, which hands it to setMesssage to reset
 * the frame counter. Update then adds one to m_DrawFrame each frame while m_isEnd is false. OnGUI
 * reads that counter both for the box's fade-in and, through Padding, for how many characters to
 * draw.
 */
using UnityEngine;
using System.IO;


/// <summary>
/// メッセージを表示するマネージャー
/// </summary>
public class MessageText : MonoBehaviour {

	
	/// <summary>
	///  ウィンドウの縦サイズ(仮
	/// </summary>
	const	int MES_WINDOW_H = 30;

	/// <summary>
	///  ウィンドウの横サイズ(仮
	/// </summary>
	const	int MES_WINDOW_W = 250;
	
	public AudioSource voiceSound;
	public GameObject kage;
	public GameObject window;

	/// <summary>
	/// フォーマットなしの文字列
	/// </summary>
	public 	string	m_BaseString;
	
	/// <summary>
	///  フレーム番号
	/// </summary>
	public	int		m_DrawFrame;
	
	
	/// <summary>
	///  スピード
	/// </summary>
	public	int		m_Speed;
	
	/// <summary>
	///  メッセージ表示の横サイズ
	/// </summary>
	public	int		m_MessageWidth;
	
	/// <summary>
	///  メッセージが終了したかどうか
	/// </summary>
	bool			m_isEnd;

	/// <summary>
	///  ボイスを出すかどうか
	/// </summary>
	bool m_isVoice;
	public bool IsVoice{
		get{return m_isVoice;}
		set{
		}
	}
	
	/// <summary>
	/// Reads the whole file into one byte array; FileMode.Open throws if the file does not exist.
	/// </summary>
	byte[]  loadData(string _path)
	{
		FileStream fs = new FileStream(_path,
			FileMode.Open);
		BinaryReader br = new BinaryReader(fs);
		byte [] bin = br.ReadBytes((int)br.BaseStream.Length);
		br.Close();
		fs.Close();

		return bin;
	}
	
	// Use this for initialization
	public void Start () {

		// Integer Random.Range excludes its upper bound, so the ID is 0 or 1.
		setMessageFromID(Random.Range(0,2));
		
	}

	void setMessageFromID(int _id)
	{
		m_isVoice = true;

		string _mes = string.Empty;
		switch(_id){
		case 0:_mes = "も・・・もう少しだけ一緒にいてもいいですか？";break;
		case 1:_mes = "も・・・もう少しだけ一緒にいてもいいですか？";break;
		default:_mes = "声がないよぉ～";m_isVoice = false;break;
		}
		
		setMesssage(_mes);
	}
	
	/// <summary>
	/// The character count is m_DrawFrame divided by m_Speed with integer division: frame 7 at
	/// speed 2 shows 3 characters, and once the count reaches the string's length the whole string
	/// is shown.
	/// </summary>
	string	Padding(string _base)
	{
		int _drawframe = m_DrawFrame;
		if( m_Speed != 0 ){
			_drawframe = _drawframe / m_Speed;
		}
		string _retstr;

		if( _base.Length > _drawframe ){
			_retstr = _base.Substring(0,_drawframe);
 		}
		else{
			_retstr = _base;
		}
		
		
		return _retstr;
	}
	
	void OnGUI(){
		
		GUI.color = Color.white;

		// The texture is created and the file reread on every repaint, once per frame while this
		// component is active, and destroyed once drawn.
		if(Event.current.type == EventType.Repaint){
			Texture2D texture = new Texture2D(100,100);
			texture.LoadImage(loadData(Application.dataPath + "/Textures/hukidashi.png"));
			Graphics.DrawTexture(new Rect(Screen.width/2,Screen.height/2,120,25), texture);
			Object.Destroy(texture);
		}
		
		// Alpha rises by 0.1 per frame, so the box reaches full opacity 10 frames after
		// setMesssage resets the counter.
		float _alhpaValue = m_DrawFrame * ( 0.1f ) ;
		Color _color = new Color(1.0f,1.0f,1.0f,_alhpaValue);

		
		GUI.color = _color;
		int _drawframe = m_DrawFrame;
		if( m_Speed != 0 )
		{
			_drawframe = (int)( m_DrawFrame / m_Speed );
		}

		GUI.Box(new Rect(Screen.width/2-125,Screen.height-MES_WINDOW_H
		,250,30),
						"                         ");
		// A black copy offset one pixel right and down, then a white copy on top of it, gives the
		// text a shadow.
		GUI.color = Color.black;
		GUI.Label(new Rect(Screen.width/2-125+1,Screen.height-MES_WINDOW_H+1
		,250,30),
						 Padding(m_BaseString));

		GUI.color = Color.white;
		GUI.Label(new Rect(Screen.width/2-125,Screen.height-MES_WINDOW_H,250,30),
						Padding(m_BaseString));

		GUI.color = Color.white;
	}
	
	void setMesssage(string _mes){
		m_BaseString = _mes;
		m_DrawFrame = 0;
		m_isEnd		= false;
		m_Speed		= 2;
		m_MessageWidth = _mes.Length * 12;
		
		
	}
	
	// Update is called once per frame
	public	void	Update () {

		if(!m_isEnd){
			int _nowframe = m_DrawFrame;
			if(m_Speed != 0){	_nowframe = (int)(m_DrawFrame / m_Speed);}

			m_DrawFrame= m_DrawFrame+1;
		}
		
	}

	public void OnDestroy()
	{
		Object.Destroy(kage);
		Object.Destroy(window);
	}
	
}
