/*
 * Holds one music track: its name, clip, volume and source.
 */
using UnityEngine;

[System.Serializable]
public class Music
{
    public string name;
    public AudioClip clip;
    public float volume;
    public AudioSource source;
}
