/*
 * On start, resizes this object's GUITexture inset to scaled 720 by 300 and puts its left edge at
 * half the screen width left of the anchor.
 */
using UnityEngine;

public class Logo : BaseBehaviour
{

	void Start ()
	{
		Rect rcTex = GetComponent<GUITexture>().pixelInset;
		
		rcTex.width = SetViewScale (720, 1.0f);
		rcTex.height = SetViewScale (300, 1.0f);
		rcTex.x = - Screen.width /2;
		rcTex.y = 0;

		GetComponent<GUITexture>().pixelInset = rcTex;		
	}
	

	void Update ()
	{
		
	}
}
