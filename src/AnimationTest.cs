/*
 * Plays a frame-by-frame character animation on this object's GUITexture by timing which image
 * from a list is shown for the current motion. Each Update sends motion_no to a motion method.
 * That method builds a list of file and duration pairs, asks checkMotion which entry covers the
 * current counter, and loads that entry's image from Resources under "chara/". When counter runs
 * past the list's total, the method returns true. Update then picks a random motion and restarts
 * the counter.
 */
using UnityEngine;

/// <summary>
/// アニメーション構造体です
/// </summary>
public struct MotionData{
	/// <summary>
	/// Resource name, loaded as "chara/" plus this value.
	/// </summary>
	public string file;		// ファイル名
	/// <summary>
	/// Number of Update calls this image stays on screen.
	/// </summary>
	public int frame;		// 表示期間
	public MotionData( string _file , int _frame ){
		// コンストラクタ
		file = _file;
		frame = _frame;
	}
}
public class AnimationTest : MonoBehaviour {
	// モーションリスト
	MOTION_TYPE motion_no;
	// タイマー
	int counter;
	
	private AnimationTest(){
	}
	
	/// <summary>
	/// Setting this changes the motion without resetting counter, so the new motion resumes at the
	/// current count and ends at once if that count is already past its total.
	/// </summary>
	public MOTION_TYPE MotionNo{
		// モーションの値外から操作のため
		set{ motion_no = value; }
		get{ return motion_no; }
	}
	
	// Use this for initialization
	public void Start () {
		counter = 0;
		motion_no = MOTION_TYPE.MOTION_WAIT1;
	}
	
	/// <summary>
	/// Unlike the MotionNo setter, this restarts the new motion from its first entry.
	/// </summary>
	public void setMotion( MOTION_TYPE _type ){
		// 外からモーションを変える場合
		motion_no = _type;
		counter = 0;
	}
	
	// Update is called once per frame
	public void Update () {
		bool focus = false;

		// モーションの再生処理
		switch( motion_no ){
		// Any value without its own case shares the first wait motion's section.
		default:
			// 再生アニメーションの指定
		case MOTION_TYPE.MOTION_WAIT1:
			focus = motionWait();
			break;
		case MOTION_TYPE.MOTION_WAIT2:
			focus = motionWait2();
			break;
		case MOTION_TYPE.MOTION_WAIT3:
			focus = motionWait3();
			break;
		case MOTION_TYPE.MOTION_FUN1:
			focus = motionFun1();
			break;
		case MOTION_TYPE.MOTION_FUN2:
			focus = motionFun2();
			break;
		case MOTION_TYPE.MOTION_SPECIAL1:
			focus = motionSpecial1();
			break;
		}

		// counter advances after the motion has used it, so a motion's first frame is drawn with
		// counter 0.
		counter++;
		if( focus ){
			// A finished motion is replaced by a random integer 0 to 2 cast to MOTION_TYPE, and
			// the timer restarts.
			motion_no = (MOTION_TYPE)Random.Range( 0, 3 );
			counter = 0;
		}
	}
	
	/// <summary>
	/// Adds up the frame values in order and returns the index of the first entry whose running
	/// total exceeds counter, or -1 once counter reaches the full sum; an empty array gives -1 at
	/// once. With motionWait's 10,1,1,15,1,1, counter 0 to 9 gives 0, 10 gives 1, 12 to 26 gives 3,
	/// and 29 gives -1.
	/// </summary>
	int checkMotion( MotionData[] _array ){
		// どのモーションを再生するか調べるメソッド
		int sum = 0, cc = 0;
		foreach( MotionData motion in _array ){
			sum += motion.frame;
			Debug.Log( "cc:" + sum + ":" + counter );
			if( sum > counter ){
				 return cc;
			}
			cc++;
		}
		return -1;
	}
	
	bool motionWait(){
		// 再生アニメーション
		MotionData[] motionList = {
			new MotionData( "c" + 0 + "_" + 0 + "0" , 10 ),
      new MotionData( "c" + 0 + "_" + 0 + "1" , 1 ), 
			new MotionData( "c" + 0 + "_" + 0 + "2" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "0" , 15 ),
			new MotionData( "c" + 0 + "_" + 0 + "1" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "1" , 1 ),
		};

		// The six durations total 29, so this motion shows for counter 0 to 28 and reports
		// finished at 29; the names are joined by concatenation, so the first entry loads
		// "chara/c0_00".
		int motion_num = checkMotion( motionList );
		// The texture is reloaded on every call, even when the index has not changed since the
		// last frame.
		if( motion_num >= 0 ){
			// 再生中
			this.GetComponent<GUITexture>().texture = (Texture)Resources.Load( "chara/" + motionList[motion_num].file );
			return false;
		}
		else{
			// 終了
			return true;
		}
	}
	
	bool motionWait2(){
		// 再生アニメーション
		MotionData[] motionList = {
			new MotionData( "c" + 0 + "_" + 0 + "0" , 1 ), 
			new MotionData( "c" + 0 + "_" + 0 + "3" , 1 ), 
			new MotionData( "c" + 0 + "_" + 0 + "4" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "5" , 10 ),
			new MotionData( "c" + 0 + "_" + 0 + "6" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "7" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "0" , 15 ),
			new MotionData( "c" + 0 + "_" + 0 + "6" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "7" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "0" , 5 ),
		};
		// The durations total 37 Update calls before this returns true.
		int motion_num = checkMotion( motionList );
		if( motion_num >= 0 ){
			// 再生中
			this.GetComponent<GUITexture>().texture = (Texture)Resources.Load( "chara/" + motionList[motion_num].file );
			return false;
		}
		else{
			// 終了
			return true;
		}
	}
	
	bool motionWait3(){
		// 再生アニメーション
		MotionData[] motionList = {
			new MotionData( "c" + 0 + "_" + 0 + "0" , 1 ), 
			new MotionData( "c" + 0 + "_" + 1 + "1" , 1 ), 
			new MotionData( "c" + 0 + "_" + 1 + "2" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "3" , 10 ),
			new MotionData( "c" + 0 + "_" + 1 + "4" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "5" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "3" , 15 ),
			new MotionData( "c" + 0 + "_" + 1 + "4" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "5" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "0" , 5 ),
		};
		// The durations total 37, the same length as motionWait2.
		int motion_num = checkMotion( motionList );
		if( motion_num >= 0 ){
			// 再生中
			this.GetComponent<GUITexture>().texture = (Texture)Resources.Load( "chara/" + motionList[motion_num].file );
			return false;
		}
		else{
			// 終了
			return true;
		}
	}
	
	bool motionFun1(){
		// 再生アニメーション
		MotionData[] motionList = {
			new MotionData( "c" + 0 + "_" + 0 + "0" , 1 ), 
			new MotionData( "c" + 0 + "_" + 0 + "3" , 1 ), 
			new MotionData( "c" + 0 + "_" + 0 + "4" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "5" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "8" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "9" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "0" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "8" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "9" , 1 ),
			new MotionData( "c" + 0 + "_" + 0 + "5" , 5 ),
		};
		// Nine one-call entries and a five-call hold total 14 Update calls.
		int motion_num = checkMotion( motionList );
		if( motion_num >= 0 ){
			// 再生中
			this.GetComponent<GUITexture>().texture = (Texture)Resources.Load( "chara/" + motionList[motion_num].file );
			return false;
		}
		else{
			// 終了
			return true;
		}
	}
	
	bool motionFun2(){
		// 再生アニメーション
		MotionData[] motionList = {
			new MotionData( "c" + 0 + "_" + 0 + "0" , 1 ), 
			new MotionData( "c" + 0 + "_" + 1 + "1" , 1 ), 
			new MotionData( "c" + 0 + "_" + 1 + "2" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "3" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "6" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "7" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "8" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "6" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "7" , 1 ),
			new MotionData( "c" + 0 + "_" + 1 + "3" , 5 ),
		};
		// The durations total 14, as in motionFun1.
		int motion_num = checkMotion( motionList );
		if( motion_num >= 0 ){
			// 再生中
			this.GetComponent<GUITexture>().texture = (Texture)Resources.Load( "chara/" + motionList[motion_num].file );
			return false;
		}
		else{
			// 終了
			return true;
		}
	}
	
	bool motionSpecial1(){
		// 再生アニメーション
		MotionData[] motionList = {
			new MotionData( "c" + 0 + "_" + 0 + "0" , 1 ), 
			new MotionData( "c" + 0 + "_" + 3 + "1" , 1 ), 
			new MotionData( "c" + 0 + "_" + 3 + "2" , 1 ),
			new MotionData( "c" + 0 + "_" + 3 + "3" , 1 ),
			new MotionData( "c" + 0 + "_" + 3 + "4" , 1 ),
			new MotionData( "c" + 0 + "_" + 3 + "5" , 1 ),
			new MotionData( "c" + 0 + "_" + 3 + "6" , 1 ),
			new MotionData( "c" + 0 + "_" + 3 + "5" , 1 ),
			new MotionData( "c" + 0 + "_" + 3 + "6" , 1 ),
			new MotionData( "c" + 0 + "_" + 3 + "7" , 3 ),
			new MotionData( "c" + 0 + "_" + 3 + "3" , 1 ),
			new MotionData( "c" + 0 + "_" + 3 + "2" , 1 ),
		};
		// The durations total 14, with the three-call hold at index 9 covering counter 9 to 11.
		int motion_num = checkMotion( motionList );
		if( motion_num >= 0 ){
			// 再生中
			this.GetComponent<GUITexture>().texture = (Texture)Resources.Load( "chara/" + motionList[motion_num].file );
			return false;
		}
		else{
			// 終了
			return true;
		}
	}
}
