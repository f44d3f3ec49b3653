// Stand-in for the audio toolkit: Play prints the sound's name.
using UnityEngine;

public static class AudioController
{
    public static void Play(string name) => Debug.Log("Sound: " + name);
}
