/*
 * Checks the sound and music managers, the volume slider and the pause-menu buttons. Each test
 * starts a new round through Play, which also gives it a fresh Log to search.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AudioAndMenuTests
{
    [Fact]
    public void AudioManagerPlaysByNameLogsAnUnknownOneAndStaysOneAcrossAReload()
    {
        Play.Game();
        AudioManager audio = AudioManager.instance;
        // A known name logs a "sound: " line. The unknown one appears as a line holding only its
        // name, so the second assertion matches a whole line.
        audio.Play("Zip");
        audio.Play("Kazoo");
        Assert.Contains("sound: Zip", Play.Log.ToString().Split('\n'));
        Assert.Contains("Kazoo", Play.Log.ToString().Split('\n'));

        // After the reload and 0.1 s of frames, the first instance must still be in place and no
        // second copy may exist.
        Play.Reload();
        Play.Run(0.1f);
        Assert.Same(audio, AudioManager.instance);
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
    }

    [Fact]
    public void MusicPlaysTrack0OnTheMenuAndNeverOneTrackTwiceInARow()
    {
        Play.Load("mainMenu");
        Assert.Equal("track0", MusicManager.instance.playingMusic);
        Play.Find("VolumeSlider").SendMessage("volume", -20f);
        Play.Get<ChangeVolume>("VolumeSlider").mixer.GetFloat("volume", out float volume);
        Assert.Equal(-20f, volume);

        Play.Game();
        Play.Run(60);
        string[] tracks = Play.Log.ToString().Split('\n').Where(line => line.StartsWith("sound: track")).ToArray();
        Assert.True(tracks.Length >= 4);
        for (int i = 1; i < tracks.Length; i++)
        {
            Assert.NotEqual(tracks[i - 1], tracks[i]);
        }
    }

    [Fact]
    public void ExitGameQuitsAfterItsSoundAndExitToMainMenuUnpausesAndLoadsIt()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Play.Game();
        Play.Press(KeyCode.Escape);
        Play.Send("ExitButton", "exitGame");
        Play.Run(0.1f);
        Assert.False(quit);
        Play.Run(0.1f);
        // The handler is removed before the assertion, so a failure cannot leave it attached for
        // later tests. Quitting must come between 0.1 and 0.2 s after the click.
        Application.quitting -= onQuit;
        Assert.True(quit);
        Assert.EndsWith("sound: Button1\napplication quit\n", Play.Log.ToString());

        Play.Game();
        Play.Press(KeyCode.Escape);
        Play.Send("MenuButton", "Menu");
        Assert.Equal(1, Time.timeScale);
        Play.Run(0.2f);
        Assert.Equal("mainMenu", SceneManager.GetActiveScene().name);
    }
}
