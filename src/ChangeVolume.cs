/*
 * Passes a float directly to the audio mixer's exposed "volume" parameter.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ChangeVolume : MonoBehaviour
{
    public AudioMixer mixer;

    public void volume(float volume)
    {
        mixer.SetFloat("volume", volume);
    }
}
