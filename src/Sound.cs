/*
 * Holds one sound effect: its name, clip, volume and source.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume;
    public AudioSource source;
}
