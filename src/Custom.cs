/*
 * Keeps the options screen's BGM, SE and voice sliders in step with SaveData and the audio they
 * control, and switches between its sound and language panels. Start loads the saved volumes into
 * the sliders, slider events write them back and set AudioSource volumes, and the language toggle
 * sets Common.lang and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Custom : MonoBehaviour {
    public GameObject bgm;
    public GameObject se;
    public GameObject voice;
    public GameObject m_sound;
    public GameObject m_language_canvas;
    public GameObject m_sound_canvas;

    /// <summary>
    /// Counts down once per FixedUpdate, so SE and voice previews stay silent for the first 20
    /// physics steps.
    /// </summary>
    private int sound_wait = 20;

    // Use this for initialization
    void Start () {
        Slider _slider = null;
        _slider = bgm.GetComponent<Slider>();
        _slider.value = SaveData.BGM;
        _slider = se.GetComponent<Slider>();
        _slider.value = SaveData.SE;
        _slider = voice.GetComponent<Slider>();
        _slider.value = SaveData.VOICE;

        // Setting slider values above fires the change events, and this countdown keeps those
        // calls from playing previews.
        sound_wait = 20;
    }

    private void FixedUpdate()
    {
        if (sound_wait > 0)
        {
            sound_wait--;
        }
    }

    public void eventBgmSliderChange(float t)
    {
        Slider slider = bgm.GetComponent<Slider>();
        SaveData.BGM = slider.value;
        AudioSource audio = m_sound.GetComponent<AudioSource>();
        audio.volume = slider.value;
    }

    public void eventSeSliderChange(float t)
    {
        Slider slider = se.GetComponent<Slider>();
        SaveData.SE = slider.value;
        AudioSource audio = se.GetComponent<AudioSource>();
        audio.volume = slider.value;
        // Only starts a preview when none is playing, so dragging the slider does not restart the
        // clip on every change.
        if (sound_wait == 0 && audio.isPlaying == false)
        {
            audio.Play();
        }
    }

    public void eventVoiceSliderChange(float t)
    {
        Slider slider = voice.GetComponent<Slider>();
        SaveData.VOICE = slider.value;
        AudioSource audio = voice.GetComponent<AudioSource>();
        audio.volume = slider.value;
        if (sound_wait == 0 && audio.isPlaying == false)
        {
            audio.Play();
        }
    }

    public void eventSound()
    {
        m_language_canvas.SetActive(false);
        m_sound_canvas.SetActive(true);
    }

    public void eventLanguage()
    {
        m_language_canvas.SetActive(true);
        m_sound_canvas.SetActive(false);
    }

    public void eventToggle(int tog)
    {
        // Value 0 takes the device's system language name, 2 gives Japanese, and any other value
        // gives English.
        if (tog == 0) { Common.lang = Application.systemLanguage.ToString(); }
        else if (tog == 2) { Common.lang = "Japanese"; }
        else { Common.lang = "English"; }

        SaveData.LANG = tog;
        PlayerPrefs.Save();
    }
}
