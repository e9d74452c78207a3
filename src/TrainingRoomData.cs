using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A training room: its tiles and the biology its bots start from, saved as JSON at fileLoc.
/// </summary>
[System.Serializable]
public class TrainingRoomData
{
    public string name;
    public string fileLoc;
    public List<Tile> tiles = new List<Tile>();
    public BotBiology botBiologyData = new BotBiology();

    public void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(fileLoc));
        File.WriteAllText(fileLoc, JsonUtility.ToJson(this));
    }

    /// <summary>
    /// Returns null when the file's text doesn't parse.
    /// </summary>
    public static TrainingRoomData LoadFromLocal(string fileLoc, bool isSaveData)
    {
        try {
            return JsonUtility.FromJson<TrainingRoomData>(File.ReadAllText(fileLoc));
        }
        catch (System.ArgumentException) {
            return null;
        }
    }

    [System.Serializable]
    public class Tile
    {
        public int x;
        public int y;
        public string type;

        public Tile() { }

        public Tile(int _x, int _y, string _type)
        {
            x = _x;
            y = _y;
            type = _type;
        }
    }
}
