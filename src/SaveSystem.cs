using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class SaveSystem
{
    /// <summary>
    /// SaveData, LoadData and DeleteData share this file path, so they must change together.
    /// </summary>
    public static void SaveData(GameStatus gameStatus)
    {
        Debug.Log("Saving Game Data");
        //Initilize new binary formatter
        BinaryFormatter formatter = new BinaryFormatter();
        //Find path to save file and start a file stream
        string savePath = Application.persistentDataPath + ("/GameData.txt");
        // FileMode.Create truncates an existing save, so no bytes from a longer older file remain.
        FileStream stream = new FileStream(savePath, FileMode.Create);
        //Store game data into GameData
        GameData data = new GameData(gameStatus);
        //Serialize the game data
        formatter.Serialize(stream, data);
        //Close file stream
        stream.Close();
        Debug.Log("Game Data Saved");
    }

    //To load save data refered to in gameStatus
    public static GameData LoadData(GameStatus gameStatus)
    {
        Debug.Log("Starting Data Load");
        //Find path to save file and start a file stream
        string loadPath = Application.persistentDataPath + ("/GameData.txt");
        Debug.Log("Loading 1/6");
        if (!File.Exists(loadPath))
        {
            Debug.LogError("Save file not found in " + loadPath + ". Resetting Save Data");
            return null; //Returns null
        }
        Debug.Log("Loading 2/6");
        //Initilize new binary formatter
        BinaryFormatter formatter = new BinaryFormatter();
        // The binder makes Deserialize throw SerializationException for any type other than
        // GameData.
        formatter.Binder = new GameDataBinder();
        Debug.Log("Loading 3/6");
        //Initilize file stream
        using FileStream stream = new FileStream(loadPath, FileMode.Open);
        // An unreadable stream is only logged, and deserialization still goes ahead.
        if (!stream.CanRead)
        {
            Debug.Log("No File Stream");
        }
        //Deserialize data
        Debug.Log("Loading 4/6");
        GameData data = formatter.Deserialize(stream) as GameData;
        Debug.Log("Loading 5/6");
        //Close file stream
        stream.Close();
        Debug.Log("Saving (6/6)");
        Debug.Log("Game Loaded");
        return data; //Return the data
    }

    public static void DeleteData()
    {
        // File.Delete does not throw when the file is already gone.
        File.Delete(Application.persistentDataPath + ("/GameData.txt"));
        Debug.Log("File Deleted");
    }

    // Binds the save file's one type to GameData and refuses any other.
    class GameDataBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName != typeof(GameData).FullName)
            {
                throw new SerializationException("Save file holds " + typeName + ", not GameData");
            }
            return typeof(GameData);
        }
    }
}
