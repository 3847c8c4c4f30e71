// Stand-in for the audio toolkit's AudioController: nothing sounds; it prints what it would play.
using UnityEngine;

public static class AudioController
{
    public static void Play(string audioID, float volume, float pitch, float range)
    {
        Debug.Log("AudioController.Play " + audioID + " volume " + volume);
    }
}
