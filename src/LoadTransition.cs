/*
 * Fades a full-screen image to opaque, loads a scene by index or name, then fades back out and
 * destroys itself. Start drives this sequence as a coroutine on an object kept across the load.
 * OnGUI draws the overlay each GUI pass using the current fade progress. The static Load and
 * InstantiateWithLevel helpers create an instance and set its target scene; Start runs after they
 * return, so their settings take effect.
 */
using UnityEngine;
using System.Collections;

public class LoadTransition : MonoBehaviour {
	public float fadeOutSeconds;
	public float fadeInSeconds;	
	/// <summary>
	/// Parsed with int.Parse when isIndex is true, so it must then hold a whole number.
	/// </summary>
	public string levelIndexOrName = "0";
	public bool isIndex = true;
	public int guiDepth = -10;	
	public Color imageOpaqueColor = Color.white;
	public Color imageClearColor = new Color(1, 1, 1, 0);
	public Texture image;

	// 0 ... transparent, 1 ... opaque
	float percentFadeInOrOut;
	bool isFadeIn;	
	/// <summary>
	/// Turns progress into opacity: a fade-out goes from 0 to 1 and a fade-in from 1 to 0.
	/// </summary>
	float showingPercent {
		get {
			return isFadeIn ? (1 - this.percentFadeInOrOut) : (this.percentFadeInOrOut);
		}
	}	
	
	
	//internal stuff
	IEnumerator Fade(bool fade_in, float seconds)
	{
		isFadeIn = fade_in;
		this.percentFadeInOrOut = 0.0f;
		
		// Real time keeps the fade moving even when Time.timeScale is zero.
		float startTime = Time.realtimeSinceStartup;
		
		do
		{
			yield return null;

			this.percentFadeInOrOut = Mathf.Min((Time.realtimeSinceStartup - startTime) / seconds , 1.0f);
			
		} while (this.percentFadeInOrOut < 1);
	}
	
	IEnumerator Start()
	{
		// Keeps this object, and so the overlay, alive through the scene load it triggers.
		DontDestroyOnLoad(this.gameObject);
		System.GC.Collect();

		yield return StartCoroutine(Fade(false, fadeOutSeconds));
		yield return new WaitForEndOfFrame();
		yield return null;  // let the new level set itself up.
		
		if (isIndex)
		{
			Application.LoadLevel(int.Parse(levelIndexOrName));
		}
		else
		{
			Application.LoadLevel(levelIndexOrName);
		}
		
		// we keep fading out for 2 more frames, since new scenes sometimes need time to clean up their stuff
		yield return null;			
		yield return null;

		yield return StartCoroutine(Fade(true, fadeInSeconds));
		yield return null;
		Destroy(this.gameObject);
	}
	
	void OnGUI()
	{
		GUI.depth = this.guiDepth;
		
		if (this.image)
		{
			// At opacity 0.5 the colour sits halfway between the clear and opaque colours; without
			// an image, nothing is drawn.
			GUI.color = Color.Lerp(this.imageClearColor, this.imageOpaqueColor, this.showingPercent);
			GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.image);
		}
	}
	
	
	// Draws overl GUI for smooth fading between levels (because loading may block a frame just after OnGUI)	
	static LoadTransition InstantiateManually(float secondsFade, Texture image, Color color)
	{
		GameObject go = new GameObject("loadTransition", typeof(LoadTransition));
		LoadTransition transition = go.GetComponent<LoadTransition>();
		
		transition.fadeInSeconds = secondsFade;
		transition.fadeOutSeconds = secondsFade;
		if (image)
		{
			transition.image = image;
		}
		
		// Both colours take the caller's RGB and differ only in alpha (1 opaque, 0 clear), so only
		// transparency changes during the fade.
		transition.imageOpaqueColor = color;
		transition.imageClearColor = color;
		transition.imageOpaqueColor.a = 1;
		transition.imageClearColor.a = 0;
		
		return transition;
	}
	
	public static LoadTransition Load(string levelName, float secondsFade, Texture image, Color color)
	{
		LoadTransition transition = InstantiateManually(secondsFade, image, color);
		transition.isIndex = false;
		transition.levelIndexOrName = levelName;
		
		return transition;
	}
	
	public static LoadTransition Load(int levelIndex, float secondsFade, Texture image, Color color)
	{
		LoadTransition transition = InstantiateManually(secondsFade, image, color);
		transition.isIndex = true;
		transition.levelIndexOrName = levelIndex.ToString();
		
		return transition;
	}
	
	/// <summary>
	/// Waits until finished.
	/// </summary>
	IEnumerator WaitUntilFinishedProc()
    {
		while (true)
		{
			yield return null;
		}
    }
	
	public YieldInstruction WaitUntilFinished()
	{
		return StartCoroutine(WaitUntilFinishedProc());
	}
	
	public static LoadTransition InstantiateWithLevel(LoadTransition prefab, string levelName)
	{
		// The clone keeps the prefab's fade times, colours and image; only the target scene is
		// overridden.
		LoadTransition transition = (LoadTransition)GameObject.Instantiate(prefab);
		transition.isIndex = false;
		transition.levelIndexOrName = levelName;		
		return transition;
	}
	
	public static LoadTransition InstantiateWithLevel(LoadTransition prefab, int levelIndex)
	{
		LoadTransition transition = (LoadTransition)GameObject.Instantiate(prefab);
		transition.isIndex = true;
		transition.levelIndexOrName = levelIndex.ToString();		
		return transition;		
    }

}
