/*
 * Turns on only the child Toggle whose position among the children equals SaveData.LANG and turns
 * the others off; for example, LANG 1 selects the second child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class language : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Debug.Log("SAVE:"+SaveData.LANG);
        int n = 0;
        foreach (Transform child in this.transform)
        {
            Toggle t = child.GetComponent<Toggle>();
            if (n == SaveData.LANG)
            {
                t.isOn = true;
            }
            else
            {
                t.isOn = false;
            }
            n++;
        }
    }
	
    // Update is called once per frame
	void Update () {
	}
}
