using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The index of the saved training rooms.
/// </summary>
[System.Serializable]
public class ChaosTrainerData
{
    public List<TrainingRoomBasicData> trainingRooms = new List<TrainingRoomBasicData>();

    static string FileLoc { get { return Application.persistentDataPath + "/save_data/training_rooms.json"; } }

    /// <summary>
    /// Without a saved index the game starts with an empty one.
    /// </summary>
    public static ChaosTrainerData Load()
    {
        if (!File.Exists(FileLoc)) {
            return new ChaosTrainerData();
        }
        return JsonUtility.FromJson<ChaosTrainerData>(File.ReadAllText(FileLoc));
    }

    public void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(FileLoc));
        File.WriteAllText(FileLoc, JsonUtility.ToJson(this));
    }

    /// <summary>
    /// The room is named originalName, while its file under save_data is named with the cleaned name,
    /// and a number after it when another room has that file.
    /// </summary>
    public TrainingRoomData CreateTraingingRoom(string name, string originalName)
    {
        var trainingRoomData = new TrainingRoomData();
        trainingRoomData.name = originalName;
        trainingRoomData.fileLoc = Application.persistentDataPath + "/save_data/" + name;
        for (var i = 2; trainingRooms.Exists(room => room.fileLoc == trainingRoomData.fileLoc); i++) {
            trainingRoomData.fileLoc = Application.persistentDataPath + "/save_data/" + name + i;
        }
        var data = new TrainingRoomBasicData(originalName);
        data.fileLoc = trainingRoomData.fileLoc;
        trainingRooms.Add(data);
        Save();
        return trainingRoomData;
    }

    [System.Serializable]
    public class TrainingRoomBasicData
    {
        public string name;
        public string fileLoc;

        public TrainingRoomBasicData() { }

        public TrainingRoomBasicData(string _name)
        {
            name = _name;
        }
    }
}
