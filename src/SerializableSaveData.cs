/*
 * Serializable snapshot of SaveData's static fields. PopulateSerializableSaveData copies them in
 * before saving, and RestoreSaveData copies them back after loading.
 */
using System;

[Serializable]
public class SerializableSaveData
{
    // Game Details
    private string userName;
    private int currentLevel;

    public float informationHub_version;

    private float[] time = new float[10];
    private string[] rank = new string[10];


    // Populate Class
    public void PopulateSerializableSaveData()
    {
        userName = SaveData.userName;
        currentLevel = SaveData.currentLevel;
        informationHub_version = SaveData.informationHub_version;

        // Arrays are assigned by reference, so the snapshot shares them with SaveData instead of
        // copying them.
        time = SaveData.time;
        rank = SaveData.rank;
    }
    // Populate Game
    public void RestoreSaveData()
    {
        SaveData.userName = userName;
        SaveData.currentLevel = currentLevel;
        SaveData.informationHub_version = informationHub_version;

        // After a load, SaveData uses the deserialized arrays, whose length is whatever was saved.
        SaveData.time = time;
        SaveData.rank = rank;
    }
}
