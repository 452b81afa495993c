/*
 * Covers the opening of a round: the fade-in, the tutorial shown on a first run, pausing, walking
 * and the save file. Tests run one at a time, because Play and the engine keep their state in
 * static members that every test shares.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void OpeningFadesFreesThePlayerAndShowsTheTutorialOnlyOnAFirstRun()
    {
        // The player is stopped at load. 0.5 s later the fade is at most 0.7 alpha, the player is
        // free, and the tutorial holds time at 0.
        Play.Load();
        Assert.True(Play.Get<movementScript>("Player").isStop);
        Play.Run(0.5f);

        Assert.True(Play.Get<SpriteRenderer>("BlackScreen").color.a <= 0.7f);
        Assert.False(Play.Get<movementScript>("Player").isStop);
        Assert.True(Play.Find("Tutorial").activeSelf);
        Assert.Equal(0, Time.timeScale);

        Play.Press(KeyCode.Escape);
        Play.Run(0.1f);
        // Reload keeps the same HOME, so the saved flag skips the tutorial.
        Play.Reload();
        Play.Run(0.5f);
        Assert.False(Play.Find("Tutorial").activeSelf);
        Assert.False(Play.Get<movementScript>("Player").isStop);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapeClosesTheTutorialSavesItAndResumes()
    {
        Play.Load();
        Play.Run(0.5f);
        Play.Press(KeyCode.Escape);
        Play.Run(0.1f);

        Assert.False(Play.Find("Tutorial").activeSelf);
        Assert.False(Play.GM.isPause);
        Assert.False(Play.Find("PausePanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Closing the tutorial writes key_bool False into SaveData.xml under the temporary HOME.
        Assert.Contains("<key_bool value=\"False\" />", File.ReadAllText(Play.SavePath));
    }

    [Fact]
    public void EscapePausesAndResumesButNotWhileTheHintPageIsOpen()
    {
        Play.Game();
        Play.Press(KeyCode.Escape);
        Assert.True(Play.GM.isPause);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Find("PausePanel").activeSelf);

        Play.Send("GameManager", "Resume");
        Assert.False(Play.GM.isPause);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Find("PausePanel").activeSelf);

        // With the hint page open, Escape closes it instead of pausing. The next Escape pauses.
        Play.Find("Hint").SetActive(true);
        Play.Run(0.1f);
        Play.Press(KeyCode.Escape);
        Play.Run(0.1f);
        Assert.False(Play.GM.isPause);
        Assert.False(Play.Find("Hint").activeSelf);

        Play.Press(KeyCode.Escape);
        Assert.True(Play.GM.isPause);
    }

    [Fact]
    public void PlayerWalksOnlyWhileFree()
    {
        Play.Load();
        Transform player = Play.Find("Player").transform;
        // Before the fade ends, the key does not move the player off its start at -0.95.
        Input.SetKey(KeyCode.D, true);
        Play.Run(0.2f);
        Assert.Equal(-0.95f, player.position.x, 3);

        Input.SetKey(KeyCode.D, false);
        Play.Run(0.3f);
        Play.Press(KeyCode.Escape);
        Play.Run(0.1f);
        Input.SetKey(KeyCode.D, true);
        Play.Run(0.5f);
        float walked = player.position.x;
        Assert.True(walked > -0.1f);

        // Stop freezes the player even while D is still held.
        Play.Get<movementScript>("Player").Stop();
        Play.Run(0.5f);
        Input.SetKey(KeyCode.D, false);
        Assert.Equal(walked, player.position.x, 1);
    }

    [Fact]
    public void SaveThenLoadKeepsEndingSlotsAndTutorialFlag()
    {
        Play.Load();
        Play.GM.saveArray[5] = "1";
        Play.GM.saveArray[19] = "1";
        Play.GM.saveBool = false;
        // Saves and reloads. Slots 5 and 19 and the false flag come back, and the untouched slot 0
        // stays empty.
        Play.GM.SaveXML();
        Play.Reload();
        Play.Run(0.02f);

        Assert.Equal("1", Play.GM.saveArray[5]);
        Assert.Equal("1", Play.GM.saveArray[19]);
        Assert.Equal("", Play.GM.saveArray[0]);
        Assert.False(Play.GM.saveBool);
    }

    [Fact]
    public void LoadWithAMissingOrMalformedFileKeepsTheSlots()
    {
        Play.Load();
        // A new HOME has no save file, so the load logs its message and leaves every slot empty. A
        // truncated file also leaves slot 0 empty.
        Assert.Contains("Ошибка чтения файла!", Play.Log.ToString());
        Assert.All(Play.GM.saveArray, slot => Assert.Equal("", slot));

        File.WriteAllText(Play.SavePath, "<GameSettings><key_bool value=\"False\" /><KeysArray><key value=\"1\" />");
        Play.Reload();
        Assert.Equal("", Play.GM.saveArray[0]);
    }
}
