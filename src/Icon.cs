using UnityEngine;
using System.Collections;

/// <summary>
/// The round menu of the main scene: Init opens its panel, OnDestroy closes it.
/// </summary>
public class Icon : MonoBehaviour
{
	public GameObject menu;

	public bool IsStart{
		get{ return menu && menu.activeSelf; }
	}

	IEnumerator Init()
	{
		menu.SetActive(true);
		yield return null;
	}

	public void OnDestroy()
	{
		// The panel may be gone already when the scene unloads.
		if(menu)
			menu.SetActive(false);
	}
}
