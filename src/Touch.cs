/*
 * While the first touch moves, translates the object against the touch delta, scaled by speed.
 * OnGUI shows the accelerometer's y reading in a box.
 */
using UnityEngine;

public class Touch : MonoBehaviour {
	public float speed = 0.1F;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnGUI () {
        //横開始
        //--------------------------------------------------
        // ウィンドウ作成（画面の表示範囲を調整するために使用）
        GUILayout.BeginArea(new Rect(Screen.width / 2 -200, Screen.height/2+50, 400, 150));

        // ここに表示したい文
        GUILayout.BeginHorizontal("box");

        GUILayout.Label("location:"+Input.acceleration.y);
        GUILayout.EndHorizontal();

        GUILayout.EndArea();
	}

	void Update () {
    if (Input.touchCount > 0) {
        if(Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
            // The delta is negated, so a delta of (10, 0) with speed 0.1 moves the object −1 on x.
            transform.Translate(-touchDeltaPosition.x * speed, -touchDeltaPosition.y * speed, 0);
        }
    }
	}
}
