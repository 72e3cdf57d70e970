/*
 * Checks how a challenge runs from opening to its end. It opens with its tutorial and then goes
 * through the versus and ready windows into play. After that come a win that unlocks the next
 * difficulty, game over, restart, respawn and pause. Most checks rest on fixed waits: 0.5 s for
 * screen changes, and 2.8 plus 2 s from the versus window through the ready window. That is why
 * Session.Play waits 0.5 + 2.8 + 2 = 5.3 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Session
{
    [Fact]
    public void AChallengeOpensAloneWithItsLogoAndTutorial()
    {
        Do("click Play", "wait 0.5", "click Challenge4", "wait 0.5");
        Assert.True(Shown("Game4"));
        Assert.False(Shown("Game0") || Shown("Game5"));
        Assert.Equal("Enemy4", Get<Image>("EnemyLogo").sprite.name);
        Assert.True(Shown("Tutorial"));
    }

    [Fact]
    public void ClosingTheTutorialShowsVersusThenReadyThenPlays()
    {
        Do("click Play", "wait 0.5", "click Challenge2", "wait 0.5", "click CloseTutorial", "wait 0.5");
        Assert.True(Shown("VsWindow"));
        Do("wait 2.8");
        Assert.True(Shown("ReadyWindow"));
        // At 3.3 s after closing the tutorial, the ready window shows and play is still paused.
        // Two more seconds start it.
        Assert.True(GlobalData.OnPause);
        Do("wait 2");
        Assert.False(Shown("ReadyWindow"));
        Assert.False(GlobalData.OnPause);
    }

    [Fact]
    public void WinningEasyUnlocksNormalAndTheMenuShowsTheNewLevel()
    {
        Play(2);
        // Surviving about 10 s on Easy in challenge 2 wins and stores 2 for OpenTypeGame2.
        Do("wait 10.5");
        Assert.True(Shown("WinGameWindow"));
        Assert.Equal(2, PlayerPrefs.GetInt("OpenTypeGame2"));
        Do("click Complite", "wait 0.5");
        Assert.True(Shown("NewLevelPopap"));
        Assert.True(Shown("Pack2"));
        Do("click Right");
        // Right moves to Normal, where the saved 2 leaves Challenge2 open.
        Assert.False(Locked("Challenge2"));
    }

    [Fact]
    public void GameOverSavesShowsAnAdThenItsWindowOnlyOnce()
    {
        Play(2);
        // The second contact must not start a second game over, so the hit sound is checked to
        // play once.
        Do("contact Player Enemy", "contact Player Enemy");
        Assert.Contains("interstitial", output.ToString());
        Assert.True(PlayerPrefs.HasKey("StarsEndless5"));
        // The save and the ad come before the window, which appears only after a second.
        Assert.False(Shown("GameOverWindow"));
        Do("wait 1");
        Assert.True(Shown("GameOverWindow"));
        Assert.Equal(1, Get<AudioSource>("HitSound").plays);
    }

    [Fact]
    public void RestartShowsOnlyTheReadyWindow()
    {
        Play(2);
        Do("contact Player Enemy", "wait 1", "click Restart", "wait 0.5");
        Assert.True(Shown("ReadyWindow"));
        // A restart skips the tutorial and goes straight to the ready window, and play resumes 2 s
        // later.
        Assert.False(Shown("Tutorial"));
        Do("wait 2");
        Assert.False(GlobalData.OnPause);
    }

    [Fact]
    public void RespawnResumesTheSecondsLeft()
    {
        Play(2);
        Do("wait 3");
        string left = Get<Text>("TimerTitle").text.Split(':')[0];
        Do("contact Player Enemy", "wait 1", "click VideoButton", "wait 0.5");
        // Split keeps the text before the colon, for example 7 from 7:42. A respawn must show
        // 7:00.
        Assert.Equal(left + ":00", Get<Text>("TimerTitle").text);
    }

    [Fact]
    public void PauseHoldsTheTimerUntilTheWindowHasClosed()
    {
        Play(2);
        Do("click PauseButton", "wait 0.1");
        string time = Get<Text>("TimerTitle").text;
        Assert.False(Shown("PauseButton"));
        Do("click ClosePause", "wait 0.9");
        // For 0.9 s after closing, the timer text stays frozen. By 1.1 s the window is gone and
        // the timer moves.
        Assert.Equal(time, Get<Text>("TimerTitle").text);
        Do("wait 0.2");
        Assert.False(Shown("PauseWindow"));
        Assert.NotEqual(time, Get<Text>("TimerTitle").text);
    }
}
