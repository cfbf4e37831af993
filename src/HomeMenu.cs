/*
 * Toggles between the menu button and the home menu panel. Opening plays this object's AudioSource
 * at the SE volume and destroys every child under Hearts; closing only swaps the panels back.
 */
using UnityEngine;

public class HomeMenu : MonoBehaviour {

	public GameObject HomeMenuObj;
	public GameObject BtnMenuObj;
	public GameObject Hearts;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void eventHomeMenuOn()
	{
		SaveData.playSe ( GetComponent<AudioSource>() );

		BtnMenuObj.SetActive (false);
		HomeMenuObj.SetActive (true);

		foreach (Transform n in Hearts.transform)
		{
			Destroy(n.gameObject);
		}


	}

	public void eventHomeMenuOff()
	{
		BtnMenuObj.SetActive (true);
		HomeMenuObj.SetActive (false);
	}
}
