/*
 * Drives the main menu through Play and console commands, checking which buttons a saved level
 * enables and where New game, Continue, Replay and Quit lead. Each case writes a save with
 * Play.FreshSave and then loads the menu with Play.Start, which reads that save; a case may call
 * Start again on the same save. Scene changes are read from Engine.sceneName after simulated
 * waits.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void OpeningUnlocksPastLevelOneAndLocksContinuePastLevelSeven()
    {
        Play.FreshSave();
        Play.Start();
        // With no level given, FreshSave writes no save file, so Continue and Replay both start
        // disabled.
        Assert.False(Play.Interactable("Continue"));
        Assert.False(Play.Interactable("Replay"));
        Assert.Contains("Loading scene _MainMenu", Engine.Out.ToString());
        Assert.Contains("BackgroundMusic: playing Menu music", GameConsole.Show());

        Play.FreshSave(3);
        Play.Start();
        Assert.True(Play.Interactable("Continue"));
        Assert.True(Play.Interactable("Replay"));
        Assert.True(Play.Interactable("Online leaderboard"));
        Assert.Equal(Color.white.ToString(), Play.Find("Continue").transform.Find("Text").GetComponent<Text>().color.ToString());

        // A save at level 8 still enables Replay but disables Continue, unlike the level 3 save.
        Play.FreshSave(8);
        Play.Start();
        Assert.False(Play.Interactable("Continue"));
        Assert.True(Play.Interactable("Replay"));
    }

    [Fact]
    public void NewGameLoadsLevelOneAfterTheIntroOrOnAKey()
    {
        Play.FreshSave();
        Play.Start();
        // After 64 seconds the menu scene is still loaded and the story timeline is running; two
        // more seconds end it and Level1 loads.
        Play.Run("click New game", "wait 64");
        Assert.Equal("_MainMenu", Engine.sceneName);
        Assert.Contains("Story text: timeline", GameConsole.Show());
        Play.Run("wait 2");
        Assert.Equal("Level1", Engine.sceneName);

        Play.Start();
        Play.Run("click New game", "wait 1");
        Assert.Equal("_MainMenu", Engine.sceneName);
        // A key press during the intro goes straight to Level1.
        Play.Run("press");
        Assert.Equal("Level1", Engine.sceneName);
    }

    [Fact]
    public void ContinueLoadsTheSavedLevel()
    {
        Play.FreshSave(4);
        Play.Start();
        Play.Run("click Continue", "wait 0.02");
        Assert.Equal("Level4", Engine.sceneName);
    }

    [Fact]
    public void ReplayListsFinishedLevelsWithTimeAndTrophyAndLoadsOne()
    {
        // Times are in seconds: 75.5 shows as 01:15:50 (1 minute, 15 seconds, 50 hundredths) and
        // 130.25 as 02:10:25.
        Play.FreshSave(3, () =>
        {
            SaveData.time[1] = 75.5f; SaveData.rank[1] = "Gold";
            SaveData.time[2] = 130.25f; SaveData.rank[2] = "Bronze";
        });
        Play.Start();
        Play.Run("click Replay");
        Assert.Equal("01:15:50", Play.Find("Level1").transform.Find("Time").GetComponent<Text>().text);
        Assert.Equal("Gold", Play.Find("Level1").transform.Find("RankImage").GetComponent<Image>().sprite.name);
        Assert.Equal("02:10:25", Play.Find("Level2").transform.Find("Time").GetComponent<Text>().text);
        Assert.Equal("Bronze", Play.Find("Level2").transform.Find("RankImage").GetComponent<Image>().sprite.name);
        // A current level of 3 lists only levels 1 and 2, so no Level3 row exists.
        Assert.Null(Play.Find("Level3"));

        Play.Run("click Return");
        Assert.NotNull(Play.Find("New game"));
        Play.Run("click Replay", "click Level2", "wait 0.02");
        Assert.Equal("Level2", Engine.sceneName);
    }

    [Fact]
    public void QuitEndsTheLoop()
    {
        Play.FreshSave();
        Play.Start();
        // After click Quit the loop stops, so the show line that follows never prints the scene.
        GameConsole.Run(new StringReader("click Quit\nshow\n"), false);
        Assert.True(Engine.quit);
        Assert.DoesNotContain("Scene _MainMenu", Engine.Out.ToString());
    }
}
