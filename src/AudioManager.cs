/*
 * Keeps one persistent AudioManager and gives every Sound its own AudioSource, routed through the
 * shared mixer group with the Sound's clip and volume; Play finds a sound by name and plays it.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

public class AudioManager : MonoBehaviour
{
    public AudioMixerGroup mixer;
    public Sound[] sounds;
    public static AudioManager instance;

    void Awake() {
        if (instance == null)
            instance = this;
        else {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        foreach (Sound s in sounds) {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.outputAudioMixerGroup = mixer;
            s.source.clip = s.clip;
            s.source.volume = s.volume;
        }
    }

    /// <summary>
    /// An unknown name only logs the name. The ulong overload of AudioSource.Play treats delay as a
    /// count of audio samples.
    /// </summary>
    public void Play(string name, ulong delay = 0) {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if(s == null) {
            Debug.Log(name);
            return;
        }
        s.source.Play(delay);
    }
}
