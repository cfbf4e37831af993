/*
 * Logs the serialized slider's value each time it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sample : MonoBehaviour {

	[SerializeField]
	private Slider slider;

	void Start () {
		slider.onValueChanged.AddListener(OnSlide);
	}

	private void OnSlide(float value) {
		Debug.Log(value);
	}
}
