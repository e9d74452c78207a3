/*
 * Holds the tile template objects, added in floor, wall, lava order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    public List<GameObject> tiles = new List<GameObject>();
}
