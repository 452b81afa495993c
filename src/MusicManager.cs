/*
 * Keeps one music player alive across scenes. Awake gives each Music entry its own AudioSource on
 * the mixer group. Start and Update begin a track whenever playingMusic is empty. Play fills
 * playingMusic and schedules ResetName, so clearing it later cues the next track.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
    public AudioMixerGroup mixer;
    public Music[] musics;
    public static MusicManager instance;

    /// <summary>
    /// -1 matches no array index, so the first random pick is never rejected as a repeat.
    /// </summary>
    public int musicID = -1;

    public string playingMusic = string.Empty;


    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else{
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        foreach(Music m in musics)
        {
            m.source = gameObject.AddComponent<AudioSource>();
            m.source.outputAudioMixerGroup = mixer;
            m.source.clip = m.clip;
            m.source.volume = m.volume;
        }
    }

    public void Play(string name)
    {
        Music m = System.Array.Find(musics, music=>music.name == name);
        m.source.Play();
        playingMusic= m.clip.name;
        // ResetName runs 5 to 10 seconds after the clip ends. For example, a 120 s clip clears
        // playingMusic between 125 and 130 s.
        Invoke("ResetName", m.clip.length + Random.Range(5f,10.0f));

    }

    void Start()
    {
        if(playingMusic == string.Empty)
        {
            if(SceneManager.GetActiveScene().name == "mainMenu")
            {
                Play("0");
            }

            else
            {
                RandomMusicID();
                // Tracks are found by name, so entries must be named by their array index.
                Play(musicID.ToString());
            }
        }

    }

    private void Update()
    {
         if(playingMusic == string.Empty)
        {
            if(SceneManager.GetActiveScene().name == "mainMenu")
            {
                Play("0");
            }

            else
            {
                RandomMusicID();
                Play(musicID.ToString());
            }
        }
    }

    void ResetName()
    {
        playingMusic = string.Empty;
    }

    void RandomMusicID()
    {
        int previousID = this.musicID;
        // The integer Random.Range excludes its upper bound, giving 0 to musics.Length - 1. A pick
        // equal to the previous ID is re-rolled.
        this.musicID = Random.Range(0, musics.Length);
        if(previousID == this.musicID)
        {
            RandomMusicID();
        }
    }


}
