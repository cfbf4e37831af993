/*
 * Handlers for menu buttons that open a list screen. Each eventX method passes its list type to
 * eventList, which plays a sound and stores the type in Common.gListType, where
 * ScrollController.Start reads it after the scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollControllerBase : MonoBehaviour
{
	[SerializeField]
	private	Texture		SomeWhiteTexture;


	void Start ()
	{
		
	}
	
	public void eventList(Common.LIST_TYPE _type)
	{
		
		SaveData.playSe(GetComponent<AudioSource>());
		
		Common.gListType = _type;
		

		// The custom type opens its own scene, and all other types share the list scene.
		if(Common.gListType==Common.LIST_TYPE.LIST_TYPE_CUSTOM)
			LoadTransition.Load ("custom", 0.5f, SomeWhiteTexture, Color.white);
		else
			LoadTransition.Load ("list", 0.5f, SomeWhiteTexture, Color.white);
		
		
	}
	
	
	public	void eventVoice()	{eventList(Common.LIST_TYPE.LIST_TYPE_VOICE);}
	public	void eventAward()	{eventList(Common.LIST_TYPE.LIST_TYPE_AWARD);}
	public	void eventPresent()	{eventList(Common.LIST_TYPE.LIST_TYPE_PRESENT);}
	public	void eventPicture()	{eventList(Common.LIST_TYPE.LIST_TYPE_PICTURE);}
	public	void eventPrize()	{eventList(Common.LIST_TYPE.LIST_TYPE_PRIZE);}
	public	void eventRanking()	{eventList(Common.LIST_TYPE.LIST_TYPE_RANKING);}
	public	void eventCustom()	{eventList(Common.LIST_TYPE.LIST_TYPE_CUSTOM);}
}
