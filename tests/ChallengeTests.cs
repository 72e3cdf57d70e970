/*
 * Exercises the play of each of the six challenges, with the challenge index chosen by the number
 * passed to Play. Session.Play walks from the menu into that challenge until play starts. Do then
 * feeds scripted step strings one at a time. The assertions read scene objects by name, GlobalData
 * statics and the console output captured by Session. Some tests store PlayerPrefs values and call
 * Start() to reload the Main scene, so the menu reads that progress before a challenge is entered.
 * Endless tests go through PlayEndless instead.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests : Session
{
    [Fact]
    public void CannonsArmOneOnEasyAndAllOnNormal()
    {
        Play(5);
        Assert.True(Shown("Cannon0"));
        Assert.False(Shown("Cannon1") || Shown("Cannon2"));
        // Easy arms only Cannon0. Storing 2 for challenge 5 and reloading lets the menu's Right
        // button move to Normal, the step MenuTests checks, so Challenge5 is open there.
        PlayerPrefs.SetInt("OpenTypeGame5", 2);
        Start();
        Do("click Right", "click Challenge5", "wait 0.6");
        Assert.True(Shown("Cannon1") && Shown("Cannon2"));
    }

    [Fact]
    public void TheCatBouncesOffTheGroundAndEndsTheGameOnTheCat()
    {
        Play(0);
        Do("contact Cat Ground");
        // An upward vertical velocity right after touching Ground is the bounce.
        Assert.True(Get<Rigidbody2D>("Cat").velocity.y > 0);
        Do("contact Cat Player");
        // OnPause turning true is how these tests detect that the game has ended.
        Assert.True(GlobalData.OnPause);
        Assert.Equal("PlayerDeath_Ch1", Get<Animator>("Player").state);
    }

    [Fact]
    public void AShotKillsAnEnemyAndTheOthersAttackWhenTheirTimeRunsOut()
    {
        Play(1);
        // The touch is held for 0.1 s and then released, and one 0.02 s frame lets the fire
        // animation start.
        Do("touch 540 1500", "wait 0.1", "release", "wait 0.02");
        Assert.Equal("PlayerFire", Get<Animator>("Player").state);
        Do("contact Enemy Bullet", "wait 1");
        // Count matches active objects named exactly Enemy, so the shot enemy must be inactive
        // once the second has passed.
        Assert.Equal(2, Count("Enemy"));
        Do("wait 1");
        Assert.True(Shown("WarningImage"));
        // Two seconds in, the warning is up but play continues. The attack lands during the next
        // six seconds.
        Assert.False(GlobalData.OnPause);
        Do("wait 6");
        Assert.True(GlobalData.OnPause);
        Assert.Contains("interstitial", output.ToString());
    }

    [Fact]
    public void AnAttackDueDuringThePauseEndsTheGameOnResume()
    {
        Play(1);
        // The 2.5 s after closing covers the 1.1 s before the pause window is gone and the unpause
        // takes hold, as GameTests measures, plus the 1 s before the GameOver window appears.
        Do("click PauseButton", "wait 7.5", "click ClosePause", "wait 2.5");
        Assert.True(Shown("GameOverWindow"));
    }

    [Fact]
    public void TheJoystickMovesThePlayerAndAnEnemyEndsTheGame()
    {
        Play(2);
        Do("touch 800 300", "wait 0.5", "release");
        // The ranges absorb frame timing. Half a second of holding at 800,300 should leave the
        // player near x 1.2 and y between -1.8 and -1.5.
        Assert.InRange(Find("Player").transform.position.x, 1.1f, 1.3f);
        Assert.InRange(Find("Player").transform.position.y, -1.8f, -1.5f);
        Do("contact Player Enemy");
        Assert.Equal("PlayerDeath_Ch1", Get<Animator>("Player").state);
    }

    [Fact]
    public void ThePlayerJumpsOnlyFromTheGroundAndFruitEndsTheGame()
    {
        Play(3);
        Do("touch 540 900", "release", "wait 0.02");
        // The player has not yet touched Ground, so a tap must leave the vertical velocity at
        // exactly zero.
        Assert.Equal(0, Get<Rigidbody2D>("Player").velocity.y);
        Do("contact Player Ground", "touch 540 900", "release", "wait 0.02");
        Assert.True(Get<Rigidbody2D>("Player").velocity.y > 0);
        // The 1.2 s wait gives time for an instantiated Fruit copy to exist, so the contact can
        // name it.
        Do("wait 1.2", "contact Player Fruit(Clone)");
        Assert.True(GlobalData.OnPause);
        Assert.Contains("interstitial", output.ToString());
    }

    [Fact]
    public void DriftersTurnAtTheScreenEdgeAndAtAWall()
    {
        Play(4);
        Assert.Equal(1, Get<Rigidbody2D>("Enemy1").velocity.x);
        // At x 2.35 the drifter reverses its horizontal speed from 1 to -1 and gains upward speed.
        // Hitting WallTop then turns its vertical speed downward.
        Do("move Enemy1 2.35 1", "wait 0.02");
        Assert.Equal(-1, Get<Rigidbody2D>("Enemy1").velocity.x);
        Assert.True(Get<Rigidbody2D>("Enemy1").velocity.y > 0);
        Do("contact Enemy1 WallTop", "wait 0.02");
        Assert.True(Get<Rigidbody2D>("Enemy1").velocity.y < 0);
    }

    [Fact]
    public void ACannonShootsAtThePlayerAndAHitEndsTheGame()
    {
        Play(5);
        Do("wait 0.5");
        Vector2 velocity = Get<Rigidbody2D>("Bullet(Clone)").velocity;
        // Half a second in, the cannon's bullet moves right and down.
        Assert.True(velocity.x > 0 && velocity.y < 0);
        Do("contact Bullet(Clone) Player");
        Assert.True(Shown("Boom(Clone)"));
        Assert.Equal("PlayerDeath_Ch1", Get<Animator>("Player").state);
        Do("wait 0.6");
        // Within 0.6 s of the hit, both the explosion and the bullet are gone.
        Assert.False(Shown("Boom(Clone)") || Shown("Bullet(Clone)"));
    }

    [Fact]
    public void EndlessStepsTheDifficultyUpEveryFourteenSeconds()
    {
        PlayEndless(5);
        Assert.True(Shown("RecordPanel") && Shown("StarsTitle"));
        // Endless shows the record and star counter in place of the timer, and it starts with only
        // the easy cannons.
        Assert.False(Shown("Cannon1") || Shown("TimerTitle"));
        Do("wait 14");
        Assert.Equal("Normal", GlobalData.Difficulty);
        Assert.True(Shown("Cannon1"));
        // 14 s reaches Normal, and 14.1 more passes the 28 s step to Hard with a 0.1 s margin.
        Do("wait 14.1");
        Assert.Equal("Hard", GlobalData.Difficulty);
    }

    [Fact]
    public void EndlessStarsAreCollectedByThePlayerOrABulletAndTheBestIsKept()
    {
        // PlayEndless unlocks only challenge 2. This extra value opens Endless1 for the second run
        // at the end of this test.
        PlayerPrefs.SetInt("OpenTypeGame1", 2);
        PlayEndless(2);
        Do("wait 1", "contact Player Star(Clone)", "wait 0.02");
        Assert.Equal("1", Get<Text>("StarsTitle").text);
        Assert.Equal(1, Get<AudioSource>("StarSound").plays);
        Assert.False(Shown("Star(Clone)"));
        Do("wait 1.1");
        // The collected star is replaced within 1.1 s.
        Assert.True(Shown("Star(Clone)"));
        Do("contact Player Enemy", "wait 1", "click Home", "wait 0.5");
        // After game over and Home, the menu shows the kept best for challenge 2 at index 2 of
        // StarsTitle.
        Assert.Equal("Stars: 1", Object.FindObjectOfType<MainManager>().StarsTitle[2].text);
        Do("click Endless1", "wait 0.5", "click CloseTutorial", "wait 5.3", "touch 540 1500", "release", "wait 0.02");
        Do("contact Star(Clone) Bullet", "wait 0.02");
        // In the new Endless1 run a bullet, not the player, collects the star, and the counter
        // starts again from 1.
        Assert.Equal("1", Get<Text>("StarsTitle").text);
    }
}
