/*
 * Declares a MonoBehaviour whose constructor and Unity callbacks are empty.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
	public Main ()
	{
	}

	public void Awake(){
	}

	public void Start(){
	}

	private void Update(){
		
	}
}
