/// <summary>
/// Something a bot met in the world: the tile it entered.
/// </summary>
public class WorldEvent
{
    public TileObject tileObject;
}
