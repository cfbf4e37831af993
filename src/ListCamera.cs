/*
 * On start, sets the AudioSource on this object to the saved BGM volume and plays it; Update does
 * nothing.
 */
using UnityEngine;

// リストクラス-------------------------------------------------------------
public class ListCamera : MonoBehaviour
{
	void Start ()
	{
		AudioSource BGM =GetComponent<AudioSource>();
		BGM.volume = SaveData.BGM;
		BGM.Play();
	}
	
	void Update ()
	{
		
	}

}
