/*
 * Drives each level's scenes end to end through the Play helper, which starts a scene and runs
 * command strings such as press, wait, touch, move, hold, click and send. Each test usually begins
 * with a fresh save, loads a level scene and then checks world positions, shown texts, animator
 * states and the static SaveData fields. The stub's Object equality makes destroyed objects
 * compare equal to null, and Play.Find returning null is how disappearance is checked. Level-end
 * tests step through the dialogue with presses or skip it with a hold, and then check the stats
 * screen against the saved time and rank.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// World x goes through the stub's Transform.position, which sums local x values up the parent
    /// chain.
    /// </summary>
    static float X(string name) => Play.Find(name).transform.position.x;
    /// <summary>
    /// Joins the speaker and the line so that expected strings read as "Name: text".
    /// </summary>
    static string Line => Play.TextOf("Name") + ": " + Play.TextOf("Line");
    static GameController Game => Play.Find("GameController").GetComponent<GameController>();

    /// <summary>
    /// For example, level 3 clears the save and starts the scene "Level3".
    /// </summary>
    static void StartLevel(int level)
    {
        Play.FreshSave();
        Play.Start("Level" + level);
    }

    /// <summary>
    /// The stats screen counts as shown when the dialogue box is gone and the time text, rank text
    /// and trophy sprite name all match what SaveData holds for that level.
    /// </summary>
    static void AssertStatsShown(int level)
    {
        Assert.Null(Play.Find("Dialogue box"));
        Assert.Equal(Game.formatTime(SaveData.time[level]), Play.TextOf("Time"));
        Assert.Equal(SaveData.rank[level], Play.TextOf("Rank"));
        Assert.Equal(SaveData.rank[level], Play.Find("Trophy").GetComponent<Image>().sprite.name);
    }

    /// <summary>From the first line shown, taps through every line; one more tap opens the stats.</summary>
    static void TapThroughToTheStats(int level, string first, int lines, string last)
    {
        // The first line is already on screen, so a conversation of 23 lines needs 22 presses to
        // reach the last line and one more press to open the stats.
        Assert.Equal(first, Line);
        for (int tap = 1; tap < lines; tap++) Play.Run("press");
        Assert.Equal(last, Line);
        Play.Run("press");
        AssertStatsShown(level);
    }

    [Fact]
    public void PlayingLevelOneMovesThePlayerWithCameraStormAndRain()
    {
        Play.FreshSave();
        Play.Start();
        Play.Run("click New game", "press", "wait 1.9");
        Assert.Equal("Level1", Engine.sceneName);
        Assert.NotNull(Play.Find("Player instructions"));
        Assert.Null(Play.Find("Raindrop(Clone)"));
        // The first drop appears between 1.9 and 2.02 seconds after the scene starts.
        Play.Run("wait 0.12");
        GameObject drop = Play.Find("Raindrop(Clone)");
        Assert.InRange(drop.transform.position.y, 24f, 25f);
        Play.Run("touch Ground Raindrop(Clone)", "wait 0.02");
        // The stub's == counts a destroyed object as null, so the held reference shows that the
        // drop was destroyed after it touched the ground.
        Assert.True(drop == null);

        // The camera and storm offsets from the player are taken before moving, so following the
        // player means both offsets stay the same to three decimals.
        float camera = X("Main Camera") - X("Player"), storm = X("Storm") - X("Player");
        Play.Run("move 1 2");
        Assert.Equal(10f, X("Player"), 2);
        Assert.Equal(camera, X("Main Camera") - X("Player"), 3);
        Assert.Equal(storm, X("Storm") - X("Player"), 3);
        Assert.NotNull(Play.Find("Player instructions"));
        Play.Run("wait 2.02");
        Assert.Null(Play.Find("Player instructions"));

        // Touching the Ant ends player control, so a later move leaves x exactly where it was.
        Play.Run("touch Ant");
        float frozen = X("Player");
        Play.Run("move 1 1");
        Assert.Equal(frozen, X("Player"));

        Assert.Contains("BackgroundMusic: playing Menu music", GameConsole.Show());
        Play.Run("touch Ant TimelineFinish", "hold 1.5", "press");
        Assert.Equal("Level2", Engine.sceneName);
        Assert.Contains("BackgroundMusic: playing Level 2 music", GameConsole.Show());
        // Splitting on the prefix gives one more piece than there are occurrences, so a result of
        // 1 means that source logged exactly once across the change of scene.
        Assert.Equal(1, GameConsole.Show().Split("BackgroundMusic:").Length - 1);
        Assert.Equal(1, GameConsole.Show().Split("BackgroundRainAudio:").Length - 1);
    }

    [Fact]
    public void RainPicksAmongAllItsDrops()
    {
        StartLevel(1);
        RainDrops rain = Play.Find("RainDrops").GetComponent<RainDrops>();
        // With two drops to choose from, 30 seconds of rain should spawn clones of both.
        rain.raindrops = new[] { rain.raindrops[0], new GameObject("Big raindrop", typeof(Rigidbody), typeof(Collider)) };
        Play.Run("wait 30");
        Assert.NotNull(Play.Find("Raindrop(Clone)"));
        Assert.NotNull(Play.Find("Big raindrop(Clone)"));
    }

    [Fact]
    public void LevelOneEndRecordsThenStepsThroughItsConversationToTheStats()
    {
        StartLevel(1);
        Play.Run("wait 30", "touch Ant");
        Assert.False(Play.Find("Player").GetComponent<PlayerController>().playerActive);
        Assert.Equal(2, SaveData.currentLevel);
        // The level ran for the 30 waited seconds plus the few frames of the touch, which stays
        // under 30.1.
        Assert.InRange(SaveData.time[1], 30f, 30.1f);
        Assert.Equal("Gold", SaveData.rank[1]);
        Assert.Null(Play.Find("Dialogue box"));

        Play.Run("touch Ant TimelineFinish");
        TapThroughToTheStats(1, "Ember: Oh... hello.", 23, "Anthony: Bye Ember.");
        // Wiping memory and then loading from disk shows that the level end also wrote the save
        // file.
        Play.ClearSaveData();
        Assert.True(SaveLoadManager.Load());
        Assert.Equal(2, SaveData.currentLevel);
        Play.Run("press", "wait 0.02");
        Assert.Equal("Level2", Engine.sceneName);
    }

    [Fact]
    public void RankCutoffsAreStrictAndProgressComesOnlyFromTheCurrentLevel()
    {
        StartLevel(2);
        // The save is set ahead at level 5, so finishing level 2 must not lower or advance the
        // progress.
        SaveData.currentLevel = 5;
        Play.Run("wait 1", "touch Level2End");
        Assert.Equal(5, SaveData.currentLevel);
        Game.EndLevel();
        float time = SaveData.time[2];
        // The cutoffs are strict: gold at the time plus 0.01 gives Gold, gold equal to the time
        // falls to Silver, and silver equal to the time falls to Bronze.
        foreach (var (gold, silver, rank) in new[] { (time + 0.01f, time + 1, "Gold"), (time, time + 1, "Silver"), (time - 1, time, "Bronze") })
        {
            Game.levelRanktimes = new[] { gold, silver };
            Game.EndLevel();
            Assert.Equal(rank, SaveData.rank[2]);
        }
        // Only when the finished level is the current one does progress move forward, from 2 to 3.
        SaveData.currentLevel = 2;
        Game.EndLevel();
        Assert.Equal(3, SaveData.currentLevel);
    }

    [Fact]
    public void ASlowerReplayShowsItsOwnTimeAndRankButKeepsTheRecord()
    {
        // Level 1 starts with a record of 20 seconds and Gold, so a 60-second replay is slower.
        Play.FreshSave(3, () => { SaveData.time[1] = 20f; SaveData.rank[1] = "Gold"; });
        Play.Start();
        Play.Run("click Replay", "click Level1", "wait 60", "touch Ant", "touch Ant TimelineFinish", "hold 1.5");
        // A run of 60 seconds formats as minutes 01 and seconds 00.
        Assert.StartsWith("01:00:", Play.TextOf("Time"));
        Assert.Equal("Silver", Play.TextOf("Rank"));
        // The shown time and rank come from this run, while SaveData keeps the faster record.
        Assert.Equal(20f, SaveData.time[1]);
        Assert.Equal("Gold", SaveData.rank[1]);
    }

    [Fact]
    public void LevelTwoEndHoldsTapsDuringItsSecondCutscene()
    {
        StartLevel(2);
        // No dialogue appears by 3.4 seconds, but the first line is up by 3.52 seconds.
        Play.Run("touch Level2End", "wait 3.4");
        Assert.Null(Play.Find("Dialogue box"));
        Play.Run("wait 0.12");
        Assert.Equal("Lydia Burd: Ah ... oh ... uh ...", Line);
        // After the seventh line the conversation pauses for a cutscene, and "Ember: Sure." is
        // checked after 6 seconds of waiting.
        for (int tap = 1; tap < 7; tap++) Play.Run("press");
        Play.Run("press", "wait 6");
        Assert.Equal("Ember: Sure.", Line);
        Play.Run("wait 1", "press");
        Assert.StartsWith("Lydia Burd: I guess", Line);
        Play.Run("hold 1.5");
        AssertStatsShown(2);
        Play.Run("click Return", "wait 0.02");
        Assert.Equal("_MainMenu", Engine.sceneName);
    }

    [Fact]
    public void LevelThreeEndTalksOnceTheTimelineArrives()
    {
        StartLevel(3);
        Play.Run("touch Level3End");
        Assert.Null(Play.Find("Dialogue box"));
        Play.Run("touch Level3End TimelineFinish");
        TapThroughToTheStats(3, "Mrs Webster: So it's true.", 20, "Ember: Bye Mrs Webster.");
    }

    [Theory]
    [InlineData(4, "Level4End", "Owl", "Default Take", 4f, "Howard Who: Oh my. What a brilliant little flame.")]
    [InlineData(6, "Level6End", "Butterfly", "intro", 4.5f, "Flutter Pie: Isn't it beautiful?")]
    public void AnimatedEndsTalkAfterTheirDelayAndAHoldSkipsToTheStats(int level, string end, string animated, string state, float delay, string first)
    {
        StartLevel(level);
        Play.Run("touch " + end);
        Assert.Equal(state, Play.Find(animated).GetComponent<Animator>().state);
        Play.Run($"wait {delay - 0.1f}");
        Assert.Null(Play.Find("Dialogue box"));
        Play.Run("wait 0.12");
        Assert.Equal(first, Line);
        Play.Run("hold 1.5");
        AssertStatsShown(level);
    }

    [Fact]
    public void LevelFiveEndMovesTheBankByThePlayersPlace()
    {
        StartLevel(5);
        Play.Run("wait 0.02", "move 1 4", "touch Level5End");
        Assert.Null(Play.Find("Falling raindrop"));
        Play.Run("move 1 1");
        Assert.True(Play.Find("Player").GetComponent<PlayerController>().playerActive);
        Play.Run("wait 2");
        Assert.Equal(6, SaveData.currentLevel);
        // The bank is placed relative to the player: a player at x 116.69 puts the bank at x 120.
        Assert.Equal(120f + X("Player") - 116.69f, X("River bank"), 3);
        Play.Run("wait 1.5");
        Assert.Equal("Default Take", Play.Find("Snail").GetComponent<Animator>().state);
        Play.Run("wait 10.02");
        Assert.Equal("Shelly: Hey, slow down will you!", Line);
        Play.Run("hold 1.5");
        AssertStatsShown(5);
    }

    [Fact]
    public void LevelSevenEndSwitchesToTheEndingCamera()
    {
        StartLevel(7);
        Play.Run("touch Level7End");
        // Play.Find skips inactive and destroyed objects, so null here means the main camera was
        // switched off or removed.
        Assert.Null(Play.Find("Main Camera"));
        Assert.Equal("Level7End", Play.Find("Ending camera").GetComponent<Animator>().state);
        Assert.True(Play.Find("Player").GetComponent<Rigidbody>().isKinematic);
        Play.Run("wait 3.52");
        Assert.Null(Play.Find("Player weather"));
        Assert.NotNull(Play.Find("Ending weather"));
        Play.Run("wait 4");
        Assert.Equal("Ember: There they are!", Line);
        Play.Run("press", "press");
        AssertStatsShown(7);
    }

    [Fact]
    public void CreditsFadeInAndFinishingReturnsToTheMenu()
    {
        StartLevel(8);
        Play.Run("send Credits fade", "wait 2");
        // After 2 seconds of fading, the button's alpha sits between 0.35 and 0.45.
        Assert.InRange(Play.Find("Credits button").GetComponent<Image>().color.a, 0.35f, 0.45f);
        Play.Run("click Credits button", "wait 0.02");
        Assert.Equal("_MainMenu", Engine.sceneName);
    }

    [Fact]
    public void PropsBurnDropSinkAndVanish()
    {
        StartLevel(1);
        // The stem is still there at 1.9 seconds and gone by 2.02 seconds, and the fruit is no
        // longer kinematic, so it can fall.
        Play.Run("touch Cherry", "wait 1.9");
        Assert.True(Play.Find("Stem flame").GetComponent<ParticleSystem>().isPlaying);
        Assert.NotNull(Play.Find("Stem"));
        Play.Run("wait 0.12");
        Assert.Null(Play.Find("Stem"));
        Assert.False(Play.Find("Cherry fruit").GetComponent<Rigidbody>().isKinematic);

        StartLevel(2);
        Play.Run("touch Sticks", "wait 1.52");
        Assert.Null(Play.Find("Sticks"));

        StartLevel(5);
        Rigidbody bark = Play.Find("HalfBark").GetComponent<Rigidbody>();
        Play.Run("touch HalfBark Water", "wait 0.02");
        // Touching water makes the bark sink slowly at -0.4, and touching it again sets a fall of
        // -10.
        Assert.Equal(-0.4f, bark.velocity.y);
        Assert.Null(Play.Find("Bottom collider"));
        Play.Run("touch HalfBark");
        Assert.Equal(-10f, bark.velocity.y);
        Play.Run("touch HalfBark Respawn", "wait 0.02");
        Assert.Null(Play.Find("Jumping objects"));
        Play.Run("touch HalfBark BarkFinish", "wait 0.02");
        Assert.Null(Play.Find("HalfBark"));
    }
}
