/*
 * Shows a pulsing banner only while SaveData.LoveChance is above zero. Each frame it scales the
 * GUITexture inset with a sine wave. Once the count reaches zero the object deactivates itself.
 */
using UnityEngine;

public class LoveChance : MonoBehaviour {
	int scale_count;
	void Start ()
	{
		// ラブチャレンジ使用回数０
		scale_count =0;
		if(SaveData.LoveChance <= 0){
			this.gameObject.SetActive(false);
		}
	}
	
	void Update ()
	{
		if(SaveData.LoveChance <= 0){
			this.gameObject.SetActive(false);
		}else{
			Rect rcTex = GetComponent<GUITexture>().pixelInset;
			scale_count+=1;
			// Wrapping at 3600 keeps the counter small; sin(count/10) repeats about every 63
			// frames.
			if(scale_count > 3600)scale_count=0;
			
			float Sv =  Mathf.Sin((float)scale_count/10 )+ 3.14f;
			// Sv spans about 2.14 to 4.14, so Tval spans about 1.14 to 1.28, giving widths of
			// roughly 343 to 383 pixels.
			float Tval = 1 + Sv / 15;
			rcTex.width = 300 * Tval;
			rcTex.height = 50 * Tval;
			// Centres horizontally and keeps the bottom edge 30 pixels below half the screen
			// height as the size changes.
			rcTex.x = -(rcTex.width /2);
			rcTex.y = Screen.height/2 - rcTex.height -30;
			
			rcTex.width = 300 * Tval;
			rcTex.height = 50 * Tval;
			
			GetComponent<GUITexture>().pixelInset = rcTex;
		}
	}
}
