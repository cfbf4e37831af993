/*
 * Slides a GUITexture in from the right edge. Start places it just off-screen and requests 30
 * frames of STATE_IN. UpdateIn then eases it until its right edge meets the screen's right edge.
 * UpdateOut eases it back off-screen.
 */
using UnityEngine;

public class TextMenu : AssemblyCSharp.Menu
{
	public TextMenu ()
	{
		
	}


	public override void Start(){
		base.Start();
		Rect rcTex = GetComponent<GUITexture>().pixelInset;
		rcTex.x = Screen.width;
		GetComponent<GUITexture>().pixelInset = rcTex;
		
		// 30 frame * anime= 30 frame
		chgAnime(MenuState.STATE_IN,30);
	}

	public override void Update(){
		base.Update();
	}

	public override void UpdateIn(){

		// apper anime
		Rect rcTex = GetComponent<GUITexture>().pixelInset;
		if(rcTex.x > Screen.width - GetComponent<GUITexture>().texture.width){
			float src = rcTex.x - (Screen.width - GetComponent<GUITexture>().texture.width );
			// Moves a fifth of the remaining distance per frame. With an 800-pixel screen and a
			// 200-pixel texture, x goes 800, 760, 728, and so on toward 600.
			rcTex.x -= src / 5;
		}else{
			// Snaps exactly to the target once reached or passed.
			rcTex.x = Screen.width - GetComponent<GUITexture>().texture.width;
		}
		GetComponent<GUITexture>().pixelInset = rcTex;
	}

	public override void UpdateOut(){
		// disappear anime
		Rect rcTex = GetComponent<GUITexture>().pixelInset;
		if(rcTex.x < Screen.width){
			rcTex.x += ( Screen.width - rcTex.x) / 5;
		}else{
			rcTex.x = Screen.width ;
		}
		GetComponent<GUITexture>().pixelInset = rcTex;
	}
}
