/*
 * Drives the main menu by clicks and keys and checks what the menu then shows. It covers the
 * delayed switch to the challenge selector and the lock states that difficulty derives from
 * OpenTypeGame. It also covers the Endless mode switch, stars read back from PlayerPrefs on a
 * fresh load, the D key clearing them, and an ad icon loaded from a file URL.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void PlayOpensTheChallengeSelectorOnceTheScreenIsDark()
    {
        Do("click Play");
        Assert.True(Shown("Main"));
        Do("wait 0.5");
        // Main stays visible for the fade and is replaced within 0.5 s.
        Assert.False(Shown("Main"));
        Assert.True(Shown("SelectChallenge"));
    }

    [Fact]
    public void DifficultyRelocksTheChallengesBySavedProgress()
    {
        PlayerPrefs.SetInt("OpenTypeGame0", 2);
        Start();
        Do("click Right");
        Assert.Equal("Normal", Get<Image>("Difficulty").sprite.name);
        Assert.False(Locked("Challenge0"));
        Assert.True(Locked("Challenge1"));
        // Only challenge 0 holds progress 2. On Normal, Challenge1 is locked and its child at
        // index 5 is active.
        Assert.True(Find("Challenge1").transform.GetChild(5).gameObject.activeSelf);
        Do("click Left");
        Assert.False(Locked("Challenge1"));
        Assert.True(Find("Challenge0").transform.GetChild(3).gameObject.activeSelf);
        // Left from Easy wraps to Hard. There the single saved 2 no longer opens Challenge0.
        Do("click Left");
        Assert.Equal("Hard", GlobalData.Difficulty);
        Assert.True(Locked("Challenge0"));
    }

    [Fact]
    public void ChangeModeOpensEndlessOnlyWhereEasyIsCleared()
    {
        PlayerPrefs.SetInt("OpenTypeGame3", 2);
        Start();
        Do("click ChangeMode", "wait 0.5");
        // The mode value is compared as the code stores it, Endness.
        Assert.Equal("Endness", GlobalData.Mode);
        Assert.False(Shown("SelectChallenge"));
        Assert.False(Locked("Endless3"));
        Assert.False(Find("Endless3").transform.GetChild(4).gameObject.activeSelf);
        Do("click Endless0");
        Assert.Contains("Endless0 is locked", output.ToString());
    }

    [Fact]
    public void SavedProgressSurvivesANewLoadAndDDeletesIt()
    {
        PlayerPrefs.SetInt("StarsEndless1", 4);
        Start();
        Do("wait 0.02");
        Assert.Equal("Stars: 4", Object.FindObjectOfType<MainManager>().StarsTitle[1].text);
        Do("key D", "wait 0.1");
        Forget();
        Start();
        Do("wait 0.02");
        // Forget resets GlobalData and Start reloads from PlayerPrefs. Reading 0 where the first
        // load read 4 shows that D cleared the saved prefs.
        Assert.Equal("Stars: 0", Object.FindObjectOfType<MainManager>().StarsTitle[1].text);
    }

    [Fact]
    public void MyAdsShowsAnIconFromAFileUrlAndOpensIt()
    {
        string png = Path.GetTempFileName();
        byte[] header = new byte[24];
        // Only two bytes of the 24 are set. Byte 19 carries the 120 that the loaded texture's
        // width must match.
        header[19] = 120;
        header[23] = 80;
        File.WriteAllBytes(png, header);
        string url = "file://" + png;
        Start(url);
        // The icon loads asynchronously, so the test polls up to 100 steps of 0.1 s, about 10 s,
        // until Icon0 has a sprite.
        for (int i = 0; i < 100 && Get<Image>("Icon0").sprite == null; i++)
            Do("wait 0.1");
        Assert.Equal(120, Get<Image>("Icon0").sprite.texture.width);
        Do("click Icon0");
        Assert.Contains("Open URL: " + url, output.ToString());
    }
}
