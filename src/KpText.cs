/*
 * Every frame, writes the current SaveData.KP value into the Text component on the assigned
 * object, and does nothing while no object is assigned.
 */
using UnityEngine;

public class KpText : MonoBehaviour {
	public GameObject text;

	void Update () {
		if(text){
			text.GetComponent<UnityEngine.UI.Text>().text = string.Empty + SaveData.KP;
		}
	}
}
