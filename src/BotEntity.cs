using UnityEngine;

/// <summary>
/// A bot's body in the room: the tile it stands on.
/// </summary>
public class BotEntity : MonoBehaviour
{
    public TileObject tile;
    public bool alive = true;

    public bool isAlive()
    {
        return alive;
    }

    public void MoveTo(TileObject _tile)
    {
        tile = _tile;
        transform.position = tile.transform.position;
    }
}
