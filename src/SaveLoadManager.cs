/*
 * Stores the static SaveData in save.dat under the persistent data path using BinaryFormatter.
 * Save fills a SerializableSaveData from SaveData and writes it. Load reads it back and copies its
 * values into SaveData.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveLoadManager
{
    /// <summary>
    /// Saves the game to file
    /// </summary>
    public static void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.OpenOrCreate);
        SerializableSaveData sd = new SerializableSaveData();
        // This must run before Serialize, or default values are written.
        sd.PopulateSerializableSaveData();
        bf.Serialize(file, sd);
        file.Close();
    }

    public static bool Load()
    {
        // When no save exists, SaveData is left untouched and the caller gets false.
        if (File.Exists(Application.persistentDataPath + "/save.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder is set before Deserialize, so any other type named in the file stops the
            // read with an exception.
            bf.Binder = new SaveDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.Open);
            SerializableSaveData sd;
            try
            {
                // A read error propagates to the caller after the finally block runs, so SaveData
                // is changed only on a successful read.
                sd = (SerializableSaveData)bf.Deserialize(file);
            }
            finally
            {
                file.Close(); // Also when the file cannot be read, so later saves can open it
            }

            sd.RestoreSaveData();

            return true;
        }
        else
            return false;
    }

    // Only the save data class may be created from the save file
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only the full type name is compared; the assembly name is ignored.
            if (typeName == typeof(SerializableSaveData).FullName)
                return typeof(SerializableSaveData);
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
