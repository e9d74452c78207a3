/*
 * Serializable tile filter settings: a climb flag and a list of tile type names.
 */
using System.Collections.Generic;

[System.Serializable]
public class TileFilterData
{
    public bool forceClimb;
    public List<string> tileTypes = new List<string>();
}
