/*
 * Plays a click clip when its button is pressed and the global sound setting is on. Playback goes
 * through one AudioSource shared by all instances, created on first use and kept across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonClickSound : MonoBehaviour
{
    public Button button;
    public AudioClip clip;

    static AudioSource audioSource = null;

    /// <summary>
    /// In the editor, fills the button reference from the same object when the component is added
    /// or reset.
    /// </summary>
    void Reset()
    {
        button = this.gameObject.GetComponent<Button>();
    }

    void Start()
    {
        if (button != null)
        {
            // Subscribes only when a button is assigned; OnClick can still be called directly.
            button.onClick.AddListener(OnClick);
        }
    }

    public void OnClick()
    {
        if (Main.GetSingle().isSoundOn && clip != null)
        {
            PlaySound(clip, 1);
        }
    }

    public void PlaySound(AudioClip targetClip, float volume)
    {
        // Created once for all buttons. Each play replaces the clip, cutting off any click still
        // sounding.
        if (audioSource == null)
        {
            audioSource = new GameObject("ButtonClickSoundAudioSource").AddComponent<AudioSource>();
            DontDestroyOnLoad(audioSource.gameObject);
        }

        audioSource.volume = volume;
        audioSource.clip = targetClip;
        audioSource.Play();
    }
}
