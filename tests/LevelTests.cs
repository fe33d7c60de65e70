/*
 * Drives the Easy_level scene through Game.Load and Game.Run and checks the run, jumps, drops,
 * death, tutorial, difficulty, coins, high score and on-screen pieces against saved PlayerPrefs
 * and object state. Every test starts from cleared prefs and the same random seed, and time moves
 * only through "wait" commands. Each expected position, score or timer therefore follows from the
 * waits before it. Tests that pass Beaten skip the tutorial. The others play it, and there a run
 * with no presses ends at a cactus by 8.5 s.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The run in Easy_level: J1 to J7 and J17 to J22, and the rules of the track.</summary>
public class LevelTests
{
    /// <summary>
    /// Marks the tutorial as done with a saved average of 100, high enough that the level keeps
    /// tutobeat at 1 rather than reopening the tutorial.
    /// </summary>
    static readonly (string, int)[] Beaten = { ("tutobeat", 1), ("AVG", 100) };

    [Fact]
    public void RunSkatesRightAndScoresSevenASecondAfterTheDelay()
    {
        Game.Load("Easy_level", Beaten);
        Game.Run("wait 2");
        // Position x is compared to one decimal place. At x 14 after 2 s the player is moving 7
        // units a second. A score of 9 at seven a second means about 1.3 s of scoring, so scoring
        // begins some 0.7 s after the run starts.
        Assert.Equal(14, Game.Obj("Player").transform.position.x, 1);
        Assert.Equal(9, Game.Score.score);
        Assert.True(Game.Obj("Music").activeSelf);
    }

    [Fact]
    public void JumpDoubleJumpAndAThirdPressIsDroppedUntilLanding()
    {
        Game.Load("Easy_level", Beaten);
        // The first press comes 1 s in, once the run is under way. The counter holds the number of
        // jumps since the last landing.
        Game.Run("wait 1", "press Jump", "wait 0.1");
        var dog = Game.Get<Animator>("Dog0(Clone)");
        Assert.Equal(1, Game.Player.counter);
        Assert.True((bool)dog.parameters["jump_01"]);
        // The zero-length swipe between the presses must not count as a jump, because counter only
        // goes from 1 to 2. Once the second jump sets nojump, further presses cannot add a third
        // jump before landing.
        Game.Run("swipe 0", "wait 0.1", "press Jump", "wait 0.04");
        Assert.Equal(2, Game.Player.counter);
        Assert.True(Game.Player.nojump);
        // The first jump animates the dog and the second animates the board, Skate500(Clone).
        Assert.True((bool)Game.Get<Animator>("Skate500(Clone)").parameters["jump_02"]);
        Game.Run("wait 1.5");
        // After 1.5 s the player has landed: counter is back to 0 and y is back on the floor at 0,
        // within three decimals.
        Assert.Equal(0, Game.Player.counter);
        Assert.Equal(0, Game.Obj("Player").transform.position.y, 3);
        Assert.True((bool)dog.parameters["dogGrounded"]);
    }

    [Fact]
    public void DropThroughAPlatformFastFallAndSwipeDownOnTheFloorJumps()
    {
        Game.Load("Easy_level");
        var player = Game.Obj("Player").transform;
        // With the tutorial layout fixed, presses at 7.5 s and 8.7 s leave the player standing on
        // a platform at y 2.
        Game.Run("wait 7.5", "press Jump", "wait 1.2", "press Jump", "wait 0.6");
        Assert.Equal(2, player.position.y, 3);
        // DownJump sets getdown and drops the player below the platform. getdown is cleared again
        // within 0.4 s, and the player is on the floor by 0.6 s.
        Game.Run("press DownJump", "wait 0.2");
        Assert.True(Game.Player.getdown);
        Assert.True(player.position.y < 2);
        Game.Run("wait 0.2");
        Assert.False(Game.Player.getdown);
        Game.Run("wait 0.2");
        Assert.Equal(0, player.position.y, 3);
        // On the floor, a downward swipe of -100 jumps (counter 1). A second one 0.1 s later, in
        // the air, sets dogjumpdownfast instead.
        Game.Run("swipe -100", "wait 0.1");
        Assert.Equal(1, Game.Player.counter);
        Game.Run("swipe -100", "wait 0.02");
        Assert.True(Game.Player.dogjumpdownfast);
    }

    [Fact]
    public void ACactusEndsTheRunAndThePauseRunsDown()
    {
        Game.Load("Easy_level");
        // Without presses the tutorial run hits a cactus before 8.5 s.
        Game.Run("wait 8.5");
        Assert.Equal(0, Game.Player.fail);
        Assert.Equal("death", Game.Get<AudioSource>("PlayerSounds").lastShot.name);
        Assert.False(Game.Obj("Music").activeSelf);
        Assert.True(Game.Obj("EndScreen").activeSelf);
        // On death the dog and the board are detached from the player (parent null). The dog is
        // given an x velocity of 2, and the cactus stops being kinematic.
        Assert.Null(Game.Obj("Dog").transform.parent);
        Assert.Equal(2, Game.Get<Rigidbody2D>("Dog").velocity.x);
        Assert.Null(Game.Obj("Board").transform.parent);
        Assert.False(Game.Get<Rigidbody2D>("Kaktus").isKinematic);
        var recording = Game.Get<Recording>("Recording");
        // Just after death the recording timer lies between 0.1 and 1.9. Two seconds later it has
        // counted down to 0.
        Assert.InRange(recording.timer, 0.1f, 1.9f);
        Game.Run("wait 2");
        Assert.Equal(0, recording.timer);
    }

    [Fact]
    public void AScorelessTutorialRunReloadsTheLevel()
    {
        Game.Load("Easy_level");
        var player = Game.Obj("Player");
        Game.Run("wait 10");
        // A new Player instance after 10 s shows the scene was reloaded. A saved AVG of 40 is (80
        // + 0) / 2, the same formula the next test checks with a real score.
        Assert.NotSame(player, Game.Obj("Player"));
        Assert.Equal(0, PlayerPrefs.GetInt("tutobeat"));
        Assert.Equal(40, PlayerPrefs.GetInt("AVG"));
    }

    [Fact]
    public void FirstPlayLaysTheTutorialInOrderWithDotsAndBonesThenSavesTheAverage()
    {
        Game.Load("Easy_level");
        var spawn = Game.Get<FloorSpawn>("FloorSpawn");
        Game.Run("wait 0.02");
        // The first tutorial dot shows within the first 0.02 s.
        Assert.True(spawn.dot1.activeSelf);
        // Presses at 7.5 s and 10.2 s clear the tutorial. Piece i then sits at x 20 + 10i, so x
        // runs 20, 30, through to 80 for the seven pieces.
        Game.Run("wait 7.48", "press Jump", "wait 2.7", "press Jump", "wait 0.1");
        for (int i = 0; i < 7; i++)
        {
            Assert.Equal(20 + 10 * i, spawn.listSeasy[i].transform.position.x, 3);
        }
        Assert.True(spawn.bone1.activeInHierarchy);
        Assert.True(Game.Get<AudioSource>("DotSound").plays >= 2);
        Assert.False(spawn.tuto);
        Game.Run("wait 30");
        Assert.Equal(0, Game.Player.fail);
        Assert.Equal(1, PlayerPrefs.GetInt("tutobeat"));
        // After the run ends, the average is stored as (80 + score) / 2. For example, a score of
        // 120 saves 100.
        Assert.Equal((80 + Game.Score.score) / 2, PlayerPrefs.GetInt("AVG"));
    }

    [Fact]
    public void PiecesExpireAfterFifteenSecondsOfPlay()
    {
        Game.Load("Easy_level", Beaten);
        Game.Player.speedtranslate = 0;
        Game.Run("wait 1.5");
        var first = Engine.objects.Find(g => g.GetComponent<DetroyObject>() != null && g.activeSelf);
        // The first active piece stands at x 20 after 1.5 s.
        Assert.Equal(20, first.transform.position.x, 3);
        Game.Run("wait 14.4");
        // The piece is still present at 15.9 s and gone by 16.1 s, so its lifetime ends within
        // that 0.2 s window.
        Assert.True(first.activeSelf);
        Game.Run("wait 0.2");
        Assert.False(first.activeSelf);
    }

    [Theory]
    [InlineData(20, 0, 0)]
    [InlineData(400, 1, 1)]
    [InlineData(700, 1, 2)]
    public void TheLevelFollowsTheSavedAverageAndALowOneReopensTheTutorial(int average, int tutobeat, int difup)
    {
        // A saved average of 20 resets tutobeat to 0 and reopens the tutorial with difup 0. An
        // average of 400 starts at difup 1, and 700 starts at difup 2. All of this is in place
        // 0.02 s after load.
        Game.Load("Easy_level", ("tutobeat", 1), ("AVG", average));
        Game.Run("wait 0.02");
        var spawn = Game.Get<FloorSpawn>("FloorSpawn");
        Assert.Equal(difup, spawn.difup);
        Assert.Equal(tutobeat, PlayerPrefs.GetInt("tutobeat"));
        Assert.Equal(tutobeat == 0, spawn.tuto);
    }

    [Fact]
    public void TheLevelRisesPastScores200And400()
    {
        Game.Load("Easy_level", Beaten);
        Game.Player.speedtranslate = 0;
        var spawn = Game.Get<FloorSpawn>("FloorSpawn");
        // At seven points a second after the 0.7 s delay, the score is about 198 at 29 s and 205
        // at 30 s, so difup steps to 1 between them. It reaches 2 once the score passes 400, which
        // happens by 59 s.
        Game.Run("wait 29");
        Assert.Equal(0, spawn.difup);
        Game.Run("wait 1");
        Assert.Equal(1, spawn.difup);
        Game.Run("wait 29");
        Assert.Equal(2, spawn.difup);
    }

    [Fact]
    public void CoinsArePickedUpDoubledWhileDoubleIsOnAndSavedAfterTheRun()
    {
        int Coins(int doubled)
        {
            // Load reseeds Random each time, so both runs meet the same coins. That makes the
            // doubled count exactly twice the single one.
            Game.Load("Easy_level", ("tutobeat", 1), ("AVG", 100), ("Double", doubled));
            Game.Run("wait 30");
            Assert.Equal(0, Game.Player.fail);
            Assert.Equal(Game.Score.coins, PlayerPrefs.GetInt("Coins"));
            return Game.Score.coins;
        }
        int single = Coins(0);
        Assert.True(single > 0);
        Assert.Equal(2 * single, Coins(1));
    }

    [Fact]
    public void TheHighScoreIsSavedAndSubmittedOnlyWhenBeaten()
    {
        // A saved high score of 5 is beaten by any real run. The new score is then saved, posted
        // to the Leaderboard stat and reported through Social.ReportScore.
        Game.Load("Easy_level", ("tutobeat", 1), ("AVG", 100), ("HighScore", 5));
        var output = Game.Run("wait 30");
        int score = Game.Score.score;
        Assert.True(score > 5);
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(score, KongregateAPI.stats["Leaderboard"]);
        Assert.Contains("Social.ReportScore " + score, output);
        // A saved high score of 100000 is not beaten, so nothing is posted and both the text and
        // the pref keep 100000.
        Game.Load("Easy_level", ("tutobeat", 1), ("AVG", 100), ("HighScore", 100000));
        Assert.DoesNotContain("Kongregate", Game.Run("wait 30"));
        Assert.Equal("100000", Game.Get<Text>("HighScore").text);
        Assert.Equal(100000, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void TheBannerRollsEachTimeTheEndScreenShows()
    {
        Game.Load("Easy_level");
        for (int run = 0; run < 2; run++)
        {
            // The first end screen comes at 8.5 s. The reloaded tutorial ends again within the
            // next 10 s.
            Game.Run(run == 0 ? "wait 8.5" : "wait 10");
            var banner = Game.Get<BannerScript>("Banner");
            var sprites = new[] { banner.sprt01, banner.sprt02, banner.sprt03, banner.sprt04, banner.sprt05, banner.sprt06 };
            // The shown sprite must match banner.number from 1 to 6, or be null for any other
            // number.
            Assert.Equal(banner.number >= 1 && banner.number <= 6 ? sprites[banner.number - 1] : null, Game.Get<SpriteRenderer>("Banner").sprite);
        }
    }

    [Theory]
    [InlineData("fr_FR.UTF-8", "title_fr")]
    [InlineData("en_US.UTF-8", "Title")]
    public void TheTitleIsFrenchWhenTheSystemLanguageIsFrench(string lang, string sprite)
    {
        var before = Environment.GetEnvironmentVariable("LANG");
        // LANG is restored in finally because it is process-wide and would otherwise leak into
        // later tests.
        Environment.SetEnvironmentVariable("LANG", lang);
        try
        {
            Game.Load("Easy_level");
            Game.Run("wait 0.02");
            Assert.Equal(sprite, Game.Get<SpriteRenderer>("Title").sprite.name);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", before);
        }
    }

    [Fact]
    public void TheScoreIsPinnedToTheCameraTopLeftCorner()
    {
        Game.Load("Easy_level", Beaten);
        // The camera's top-left viewport corner (0, 1) is read before any frame runs.
        var expected = Game.Get<Camera>("Camera").ViewportToWorldPoint(new Vector3(0, 1, 0));
        Game.Run("wait 0.02");
        var corner = Game.Obj("CornerScore").transform.position;
        // The score follows the camera's top-left corner in x and y, while z is held at -20.
        Assert.Equal(new Vector3(expected.x, expected.y, -20), corner);
    }

    [Fact]
    public void TheEndScreenFadesIn()
    {
        Game.Load("Easy_level");
        Game.Run("wait 7.9");
        // At 7.9 s the GameOver sprite's alpha is at most 0.5. A second later it is fully opaque.
        Assert.InRange(Game.Get<SpriteRenderer>("GameOver").color.a, 0, 0.5f);
        Game.Run("wait 1");
        Assert.Equal(1, Game.Get<SpriteRenderer>("GameOver").color.a);
    }

    [Fact]
    public void FpsReadsTheFrameTime()
    {
        Game.Load("Easy_level", Beaten);
        // A 20 ms frame time reads as 1000 / 20 = 50 fps.
        Assert.Contains("GUI: 20.0 ms (50 fps)", Game.Run("wait 3", "show FPS"));
    }

    [Fact]
    public void VSpawnsACactus()
    {
        Game.Load("Easy_level", Beaten);
        Game.Run("wait 1", "press v");
        // Pressing v places a new cactus at the spawner's position.
        Assert.Equal(Game.Obj("KaktusSpawner").transform.position, Game.Obj("Kaktus(Clone)").transform.position);
    }
}
