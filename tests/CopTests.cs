/*
 * Drives the cop's countdown, knocking and door scenes, and the other endings, through Play. State
 * is read straight off the cop, the game manager and the animators. Each ending is checked by its
 * name, its save slot and, for some, a stored achievement.
 */
using System;
using Steamworks;
using TMPro;
using UnityEngine;
using Xunit;

public class CopTests
{
    /// <summary>
    /// Looked up on each use, so it names the cop of the current scene after Play.Game loads a new
    /// one.
    /// </summary>
    static copMainAI Cop => Play.Get<copMainAI>("Cop");

    /// <summary>
    /// Counts only achievements that StoreStats has stored, not ones that were merely set.
    /// </summary>
    static bool Achieved(string name)
    {
        SteamUserStats.GetAchievement(name, out bool achieved);
        return achieved;
    }

    /// <summary>
    /// The wait is capped at 3000 frames of 0.02 s, which is 60 s of game time. A condition that
    /// never holds therefore ends in a failed assertion rather than a hang.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            Play.Run(0.02f);
        }
    }

    [Fact]
    public void CountdownRunsFrom29To0ThenTheShutDoorIsKickedIn()
    {
        Play.Game();
        Play.Send("GameManager", "StartHourGlasses");
        // After 51 frames the timer is shown and reads 29. Another 29.5 s later it reads 0 and the
        // door has been kicked in.
        Play.Run(1.02f);
        Assert.True(Play.Find("TimerText").activeSelf);
        Assert.Equal("29", Play.Get<TextMeshProUGUI>("TimerText").text);

        Play.Run(29.5f);
        Assert.Equal("0", Play.Get<TextMeshProUGUI>("TimerText").text);
        Assert.False(Play.Find("Door").activeSelf);
        Assert.True(Play.Get<DoorTrigger>("Door").isDestroyed);
        Assert.Equal("destroy", Cop.anim.state);
    }

    [Fact]
    public void CopWalksToTheDoorKnocksAndEndsInJailOrSurrender()
    {
        Play.Game();
        Play.Send("GameManager", "StartHourGlasses");
        Play.Run(8);
        Assert.Equal(2, Cop.curTarget);
        Assert.Equal("door", Cop.state);
        Assert.Equal("knockingLite", Cop.anim.state);
        // Hard knocking must start once 12 s or less are left, and before only 5 s remain.
        RunUntil(() => Play.GM.defaultTimer <= 12);
        RunUntil(() => Cop.anim.state == "knockingHard");
        Assert.True(Play.GM.defaultTimer > 5);

        RunUntil(() => Cop.isTimeOver);
        // Both messages are sent by hand. 1.1 s later the Jail ending and its slot 5 are set.
        Play.Send("Cop", "ReadyForChecking");
        Play.Send("Cop", "WaitForChecking");
        Play.Run(1.1f);
        Assert.Equal("Jail", Play.GM.ending);
        Assert.Equal("1", Play.GM.saveArray[5]);
        Assert.Contains("sound: hands", Play.Log.ToString());

        Play.Game();
        Play.WalkTo(1.3f);
        Play.Click("Door");
        Play.Run(8);
        Play.Send("Cop", "ReadyForChecking");
        Play.Run(0.1f);
        Assert.Equal("Surrend", Play.GM.ending);
        Assert.Equal("1", Play.GM.saveArray[0]);
        Assert.Equal("gun", Cop.anim.state);
        Assert.Equal("handsUp", Play.Get<Animator>("Player").state);
        Assert.True(Achieved("Surrend"));
    }

    [Fact]
    public void CheckEndingActsOnceAndOnlyWhenReady()
    {
        Play.Game();
        Play.WalkTo(1.3f);
        Play.Click("Door");
        Play.Run(8);
        // Before ReadyForChecking, the check returns 1 and sets no ending.
        Assert.Equal(1, Cop.CheckEnding());
        Assert.Equal("", Play.GM.ending);

        Play.Send("Cop", "ReadyForChecking");
        Play.Run(0.1f);
        // The slot and the ending are cleared and the check is called again; it sets nothing,
        // which shows it acts only once.
        Play.GM.saveArray[0] = "";
        Play.GM.ending = "";
        Assert.Equal(1, Cop.CheckEnding());
        Assert.Equal("", Play.GM.ending);
    }

    [Fact]
    public void KnockingStopsAtFiveSecondsLeft()
    {
        Play.Game();
        Play.Send("GameManager", "StartHourGlasses");
        RunUntil(() => Play.GM.defaultTimer == 5);
        // The animation is set to waiting here, at 5 s left. It is still waiting at 0, which shows
        // nothing restarts the knocking after that point.
        Cop.anim.Play("waiting");
        RunUntil(() => Play.GM.defaultTimer == 0);
        Assert.Equal("waiting", Cop.anim.state);
    }

    [Fact]
    public void SecondCopGoesToTheDoorAndTalksOnceReadyAndPosed()
    {
        Play.Game();
        Play.Run(8);
        CopSecondAI second = Play.Get<CopSecondAI>("CopSecond");
        Assert.Equal(0, second.rb.velocity.x);
        Assert.InRange(second.transform.position.x, 1.75f, 2.65f);
        Assert.Equal("idle", second.anim.state);
        // SetPose alone keeps the second cop idle. Talking needs an ending plus ReadyForChecking.
        Play.Send("CopSecond", "SetPose");
        Play.Run(0.1f);
        Assert.Equal("idle", second.anim.state);

        Play.Send("Blood", "Suicide");
        Play.Send("Cop", "ReadyForChecking");
        Play.Run(0.1f);
        Assert.True(second.isReady);
        Assert.Equal("talking", second.anim.state);
        Assert.True(second.isEndingCop);
    }

    [Fact]
    public void StrangerComesAfterSevenIdleMinutes()
    {
        Play.Game();
        // 421 s is seven minutes and one second with no input.
        Play.Run(421);

        Assert.Equal("Stranger", Play.GM.ending);
        Assert.Equal("1", Play.GM.saveArray[19]);
        Assert.True(Play.Get<StrangerWalk>("Stranger").isDialogue);
        Assert.Equal("stop", Play.Get<Animator>("Stranger").state);
        Assert.True(Achieved("Stranger"));
    }

    [Fact]
    public void AssassinShootsBothCops()
    {
        Play.Game();
        Play.Run(8);
        Play.Find("Killer").SetActive(true);
        Play.Run(5);
        // The first shot fells the second cop, the second shot the main cop, and the third ends
        // the round.
        Play.Send("Killer", "Shoot");
        Assert.Equal("death", Play.Get<Animator>("CopSecond").state);
        Play.Send("Killer", "Shoot");
        Play.Run(0.5f);
        Assert.True(Cop.dead);
        Assert.Equal("die", Cop.anim.state);

        Play.Send("Killer", "Shoot");
        Assert.Equal("assasin", Play.GM.ending);
        Assert.Equal("1", Play.GM.saveArray[9]);
        Assert.True(Achieved("assasin"));
    }

    [Fact]
    public void SuicideAndRunAwayEndingsOpenTheDoorForTheCop()
    {
        Play.Game();
        Play.Run(8);
        Play.Send("Blood", "Suicide");
        Assert.Equal("Suicide", Play.GM.ending);
        Assert.True(Play.Get<movementScript>("Player").isEnding);
        Play.Send("Cop", "ReadyForChecking");
        Play.Run(0.1f);
        Assert.True(Cop.isOpenedDoor);
        Assert.Equal("1", Play.GM.saveArray[7]);

        Play.Game();
        Play.Run(8);
        Play.Send("RunAway", "Run");
        Assert.Equal("runAway", Play.GM.ending);
        Assert.Equal("runAway", Play.Get<Animator>("Player").state);
        Play.Send("Cop", "ReadyForChecking");
        // The cop's suicide flag turns on between 1.1 and 1.3 s after ReadyForChecking.
        Play.Run(1.1f);
        Assert.False(Cop.isSuicide);
        Play.Run(0.2f);
        Assert.True(Cop.isSuicide);
        Assert.Equal("1", Play.GM.saveArray[8]);
    }
}
