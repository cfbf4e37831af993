/*
 * Scales pixel sizes by the ratio of the screen to a 720 by 1280 reference: width for
 * SetViewScale, height for SetViewScaleY.
 */
using UnityEngine;

public class BaseBehaviour : MonoBehaviour {
	// 基準値を取得
	public float BaseScaleX{ get{ return (float)Screen.width/720.0f; } }
	public float BaseScaleY{ get{ return (float)Screen.height/1280.0f; } }
	public int SetViewScale( int _size , float _add = 1 ){
		// 画面の大きさにあわせること
		return (int)(_size*BaseScaleX*_add);
	}
	
	public int SetViewScaleY( int _size ){
		// 画面の大きさにあわせること
		return (int)(_size*BaseScaleY);
	}
}
