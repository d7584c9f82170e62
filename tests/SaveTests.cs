/*
 * Checks that SaveLoadManager.Load returns false and keeps currentLevel at 0 when no save exists.
 * It also checks that Save followed by Load brings back the level, user name, hub version and one
 * level's time and rank after Play.ClearSaveData empties memory.
 */
using System.IO;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SaveThenLoadRestoresSaveDataAndLoadWithoutFileLeavesIt()
    {
        Play.FreshSave();
        Assert.False(SaveLoadManager.Load());
        Assert.Equal(0, SaveData.currentLevel);

        SaveData.currentLevel = 4;
        SaveData.userName = "alice";
        SaveData.informationHub_version = 1.5f;
        SaveData.time[2] = 61.25f;
        SaveData.rank[2] = "Silver";
        SaveLoadManager.Save();
        Assert.True(File.Exists(Path.Combine(Play.saveFolder, "save.dat")));
        Play.ClearSaveData();

        Assert.True(SaveLoadManager.Load());
        Assert.Equal(4, SaveData.currentLevel);
        Assert.Equal("alice", SaveData.userName);
        Assert.Equal(1.5f, SaveData.informationHub_version);
        Assert.Equal(61.25f, SaveData.time[2]);
        Assert.Equal("Silver", SaveData.rank[2]);
    }
}
