// Stand-in for Unity's audio: blank clips of a given length, sources that write one line with
// their clip's name when they play, and a mixer that keeps its exposed floats and writes one line
// when one is set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        /// <summary>delay counts samples at 44.1 kHz.</summary>
        public void Play(ulong delay = 0) => Engine.Print("sound: " + clip?.name);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            Engine.Print("mixer sets " + name + " = " + value);
            return true;
        }

        public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
    }
}
