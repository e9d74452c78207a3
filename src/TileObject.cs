using UnityEngine;

/// <summary>
/// A tile of the training room, built from its tile data.
/// </summary>
public class TileObject : MonoBehaviour
{
    public const string FLOOR = "Floor1";
    public const string WALL = "OuterWall1";
    public const string LAVA = "LavaTile";
    public TrainingRoomData.Tile tile;
}
