using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    static GameManager NewGameManager()
    {
        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.blackScreen = new GameObject("BlackScreen");
        gm.blackScreen.AddComponent<SpriteRenderer>();
        gm.UIPanel = new GameObject("UIPanel");
        gm.UIPanel.AddComponent<Image>();
        gm.hours = new GameObject("HourGlass");
        gm.hours.AddComponent<SpriteRenderer>();
        return gm;
    }

    [Fact]
    public void SaveThenLoadKeepsEndingSlotsAndTutorialFlag()
    {
        string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(home, "Documents"));
        Environment.SetEnvironmentVariable("HOME", home);
        Engine.Reset();

        GameManager gm = NewGameManager();
        gm.saveArray[5] = "1";
        gm.saveArray[19] = "1";
        gm.saveBool = false;
        gm.SaveXML();
        Engine.Reset();

        GameManager loaded = NewGameManager();
        Engine.RunFrame(0.02f);

        Assert.Equal("1", loaded.saveArray[5]);
        Assert.Equal("1", loaded.saveArray[19]);
        Assert.Equal("", loaded.saveArray[0]);
        Assert.False(loaded.saveBool);
        Assert.True(File.Exists(Path.Combine(home, "Documents", "SaveData.xml")));
    }
}
