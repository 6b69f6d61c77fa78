/*
 * Plays the Game level through Program.Run commands and checks the scene, shared static state and
 * the console log with xUnit. xUnit makes a new instance for each test, and its constructor sends
 * Console output to its own StringWriter and reloads the level with Program.Start. Static state
 * such as player.health, scoreDisplayer.score, Time and PlayerPrefs is shared by every test, so
 * parallel runs are turned off for the assembly. Helpers find objects by name, run commands that
 * must all be accepted, and wait until an object has dropped to y 0 before pressing space.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Console.SetOut(log);
        // Start reloads "Game", clearing the objects, pending invokes and contacts left by the
        // previous test.
        Program.Start();
    }

    static GameObject Find(string name)
    {
        // Gives the first object with that name, or null once it has been destroyed or removed,
        // which is how the tests see that something is gone.
        return Engine.objects.Find(o => o.name == name);
    }

    static player Ninja { get { return Find("ninja").GetComponent<player>(); } }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Assert.True(Program.Run(command));
    }

    static void JumpAt(string name)
    {
        // The wait is capped at 500 frames, or 10 s of waits, so an object that never comes down
        // cannot stall the test.
        for (int frame = 0; frame < 500 && Find(name).transform.position.y > 0f; frame++)
            Run("wait 0.02");
        Run("space");
    }

    static string TextureName(string name)
    {
        return Find(name).GetComponent<Renderer>().material.mainTexture.name;
    }

    [Fact]
    public void SpaceJumpsToTheOtherWall()
    {
        Run("space");
        Assert.True(Ninja.GetComponent<Animation>()["leftToRightJump"].time > 0f);
        Assert.Equal(-8f, Ninja.transform.localScale.x);
        Assert.True(Ninja.jumpAudio.isPlaying);
        Run("wait 0.1");
        Assert.StartsWith("jump", TextureName("ninja"));
        Run("wait 0.5");
        // By 0.6 s the 0.5 s jump has ended with the ninja on the right wall at x 10.
        Assert.Equal(10f, Ninja.transform.position.x);
        Assert.StartsWith("run", TextureName("ninja"));
    }

    [Fact]
    public void HeightCountsThenSlidesAwayAfterDeath()
    {
        Run("wait 0.5");
        Assert.InRange(scoreDisplayer.score, 45f, 60f);
        Assert.Equal(Mathf.Round(scoreDisplayer.score).ToString(), Find("height").GetComponent<TextMesh>().text);
        Run("wait 0.5");
        // The ninja has died by 1 s (see AnEnemyMetWhileRunningKills), so the score taken here
        // must not change.
        float score = scoreDisplayer.score;
        Run("wait 0.2");
        Assert.Equal(score, scoreDisplayer.score);
        Assert.True(Find("height").transform.position.x > -8f);
        Run("wait 2");
        Assert.Null(Find("height"));
    }

    [Fact]
    public void ObstaclesComeDownFasterAndGoOutOfView()
    {
        Run("wait 0.5");
        // Climbing started at y 22, and dropping more than 14.9 in 25 frames means an average
        // speed of more than 29.8 units a second.
        Assert.True(Find("Climbing").transform.position.y < 22f - 14.9f);
        Assert.True(staticSpeed.scrollingSpeed.y < -30f);
        Assert.True(((Vector2)Find("wall").GetComponent<Renderer>().material.properties["_MainTexOffset"]).x > 0f);
        Run("wait 0.7");
        Assert.Null(Find("ninjaShuriken"));
    }

    [Fact]
    public void AnEnemyMetWhileRunningKills()
    {
        Run("wait 1");
        Assert.Equal(0, player.health);
        Assert.StartsWith("fall", TextureName("ninja"));
        Assert.True(Ninja.GetComponent<Animation>()["leftToDie"].time > 0f);
        Assert.True(Ninja.GetComponent<Rigidbody>().velocity.x > 0f);
        // After the death the scroll speed is a positive 20, and by 4 s it is 0.
        Assert.Equal(20f, staticSpeed.scrollingSpeed.y);
        Assert.False(Ninja.runAudio.isPlaying);
        Assert.True(Ninja.deathAudio.isPlaying);
        Run("wait 1");
        Assert.NotNull(Find("playAgainMenu"));
        Run("wait 2");
        Assert.False(Ninja.GetComponent<Renderer>().enabled);
        Assert.Equal(0f, staticSpeed.scrollingSpeed.y);
    }

    [Fact]
    public void AShurikenMetMidJumpIsKilled()
    {
        Run("wait 0.3", "space", "wait 0.3");
        Assert.Null(Find("ninjaShuriken"));
        Assert.NotNull(Find("shieldBurst"));
        Assert.True(Ninja.slashAudio.isPlaying);
        Assert.Equal("shuriken", TextureName("powerIcon"));
        // The glow tint after a shuriken kill is the colour at index 1, matching
        // setTextureBasedOnID(1), which gives the shuriken icon.
        Assert.Equal(Ninja.powerColor[1], Ninja.powerUIbackGroundMaterial.properties["_TintColor"]);
        Assert.Equal(new[] { true, false, false }, Array.ConvertAll(Ninja.powerRenderers, r => r.enabled));
        Run("wait 1");
        Assert.Null(Find("shieldBurst"));
    }

    [Fact]
    public void TwoBeesInARowGiveAPowerThatNothingHurts()
    {
        // The ninja jumps at 0.3 s, then waits for each bee to reach y 0 and jumps into it; the
        // bees start at y 64 and 112.
        Run("wait 0.3", "space");
        JumpAt("bee");
        Run("wait 0.6", "space");
        JumpAt("bee");
        Run("wait 0.2");
        Assert.Equal(2, Ninja.powerCount);
        // With timeScale 2, Engine makes each frame 0.04 s long, so a "wait 1.1" of 55 frames
        // covers 2.2 s of game time.
        Assert.Equal(2f, Time.timeScale);
        Assert.True(Ninja.grayEffect.enabled);
        Assert.All(Ninja.powerRenderers, r => Assert.True(r.enabled));
        float side = Ninja.transform.localScale.x;
        Run("wait 1.1");
        Assert.Equal(-side, Ninja.transform.localScale.x);
        Assert.True(Find("playerShield").transform.localScale.x > 8.1f);
        Run("wait 0.5");
        Assert.NotNull(Find("treeBurst"));
        // A tree met during the power bursts instead of killing, so health stays 1.
        Assert.Equal(1, player.health);
        Run("wait 1.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.All(Ninja.powerRenderers, r => Assert.False(r.enabled));
        Assert.Equal(1, shieldPosition.transisitionState);
    }

    [Fact]
    public void AShieldFollowsAndTakesOneHit()
    {
        // By 2.3 s the shield is on and sits exactly on the ninja.
        Run("wait 0.3", "space", "wait 1.7");
        Transform shield = Find("playerShield").transform;
        Assert.True(Ninja.shiledRender.enabled);
        Assert.Equal(Ninja.transform.position, shield.position);
        Assert.True(shield.localScale.x > 3f);
        Assert.NotEqual(0f, shield.eulerAngles.z);
        JumpAt("bee");
        Run("wait 1.2");
        // The bee costs the shield, not a life: health stays 1 and the shield renderer turns off.
        Assert.Equal(1, player.health);
        Assert.False(Ninja.shiledRender.enabled);
        float scale = shield.localScale.x;
        Run("wait 0.1");
        Assert.True(shield.localScale.x < scale);
    }

    [Fact]
    public void EnemiesMoveTheirOwnWays()
    {
        Run("wait 0.02");
        Transform squaril = Find("squaril").transform, shuriken = Find("ninjaShuriken").transform;
        Assert.InRange(squaril.position.x, -6f, 6f);
        Assert.Equal(new Vector3(-16f, -16f, -5f), shuriken.GetComponent<shurikenEnemy>().target);
        float x = squaril.position.x, shurikenX = shuriken.position.x, spin = shuriken.eulerAngles.z;
        string texture = TextureName("squaril");
        Run("wait 0.1");
        Assert.NotEqual(x, squaril.position.x);
        Assert.NotEqual(texture, TextureName("squaril"));
        Assert.True(shuriken.position.x < shurikenX && shuriken.eulerAngles.z > spin);
        Run("wait 1");
        x = squaril.position.x;
        Run("wait 0.5");
        Assert.Equal(x, squaril.position.x);
    }

    [Fact]
    public void PowerIndicatorStepsAndPulsesWithItsItem()
    {
        Material sheet = Find("powerLight0").GetComponent<Renderer>().material;
        Run("wait 0.1");
        Assert.False(Find("powerGlow0").GetComponent<Renderer>().enabled);
        object offset = sheet.properties["_MainTexOffset"];
        Run("wait 0.3", "space", "wait 0.7");
        Assert.NotEqual(offset, sheet.properties["_MainTexOffset"]);
        Assert.True(Find("powerGlow0").GetComponent<Renderer>().enabled);
        Assert.False(Find("powerGlow1").GetComponent<Renderer>().enabled);
        float scale = Find("powerGlow0").transform.localScale.x;
        Run("wait 0.1");
        Assert.NotEqual(scale, Find("powerGlow0").transform.localScale.x);
    }

    [Theory]
    [InlineData("click -6 2", "Game")]
    [InlineData("space", "Game")]
    [InlineData("click 0 2", "MainMenu")]
    [InlineData("click 6 2", "highScores")]
    public void TheGameEndMenuKeepsTheBestAndLoadsALevel(string command, string level)
    {
        Run("wait 2.5");
        float height = Mathf.RoundToInt(scoreDisplayer.score);
        Assert.Equal("Height :  " + height, Find("heightResult").GetComponent<TextMesh>().text);
        Run(command);
        Assert.Equal(level, Application.loadedLevelName);
        Assert.True(Time.timeSinceLevelLoad < 0.1f);
        // The saved score is checked only for the play and highScores cases.
        if (level != "MainMenu")
            Assert.Equal(height, PlayerPrefs.GetFloat("score"));
    }

    [Fact]
    public void TheBannerLoadsAtTheBottom()
    {
        Run("wait 0.02");
        Assert.Contains("banner ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID 355x50 at Bottom loaded", log.ToString());
        Run("wait 2.5", "click -6 2");
        // Reloading runs OnDestroy on the level's started scripts, and after that the log holds
        // the banner's destroyed line.
        Assert.Contains("BANNER_AD_UNIT_ID 355x50 at Bottom destroyed", log.ToString());
    }

    [Fact]
    public void TheInterstitialIsShownOnce()
    {
        Run("wait 0.5");
        // There is exactly one shown line by 0.5 s, because the client's ShowInterstitial logs
        // only while an ad is loaded and then clears that flag.
        Assert.Single(Regex.Matches(log.ToString(), "interstitial .*INTERSTITIAL_AD_UNIT_ID shown"));
        Run("wait 2", "click -6 2");
        Assert.Contains("INTERSTITIAL_AD_UNIT_ID destroyed", log.ToString());
    }

    [Fact]
    public void ThePowerDisplayerShowsTheIconOfAnId()
    {
        powerDisplayer display = Find("powerIcon").GetComponent<powerDisplayer>();
        display.setTextureBasedOnID(0);
        Assert.Equal("bird", TextureName("powerIcon"));
        display.setTextureBasedOnID(1);
        Assert.Equal("shuriken", TextureName("powerIcon"));
        display.setTextureBasedOnID(2);
        display.setTextureBasedOnID(3);
        Assert.Equal("squirrel", TextureName("powerIcon"));
    }

    [Fact]
    public void APressDuringAJumpDoesNothing()
    {
        // The press at 0.1 s comes mid-jump, so the ninja lands once at x 10, still facing -8.
        Run("space", "wait 0.1", "space", "wait 0.5");
        Assert.Equal(10f, Ninja.transform.position.x);
        Assert.Equal(-8f, Ninja.transform.localScale.x);
    }

    [Fact]
    public void AClimbingEnemyKillsEvenMidJump()
    {
        // Jumping at 0.8 s does not save the ninja from the Climbing enemy.
        Run("wait 0.8", "space", "wait 0.3");
        Assert.Contains("triggered with Climbing", log.ToString());
        Assert.Equal(0, player.health);
    }

    [Theory]
    [InlineData(0f)]
    [InlineData(1000000f)]
    public void TheBestHeightIsRaisedOnlyWhenBeaten(float best)
    {
        // The best is stored before any frame runs, and the test then expects the larger of it and
        // the final score.
        PlayerPrefs.SetFloat("GamebestScore", best);
        Run("wait 2.5");
        best = Math.Max(best, scoreDisplayer.score);
        Assert.Equal(best, PlayerPrefs.GetFloat("GamebestScore"));
        Assert.Equal("best    :  " + Mathf.RoundToInt(best), Find("best").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void AClickOnNothingDoesNothing()
    {
        // A click at (0, -14) misses every button on y 2, so the level is not reloaded and the
        // time since load keeps growing past 2.5 s.
        Run("wait 2.5", "click 0 -14", "wait 0.1");
        Assert.True(Time.timeSinceLevelLoad > 2.5f);
        Assert.NotNull(Find("playAgainMenu"));
    }

    [Fact]
    public void AfterPlayAgainTheLevelComesDownAgain()
    {
        Run("wait 2.5", "click -6 2", "wait 0.5");
        Assert.True(Find("Climbing").transform.position.y < 22f - 14.9f);
    }
}
