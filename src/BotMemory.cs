/*
 * Holds one bot's memory: a sparse grid of tiles it knows, keyed by x and then y, and float values
 * stored in numbered slots. Constructors and finalizers report each instance to the game's
 * garbageCollector under a class name, so live objects can be counted. RememberTile turns a world
 * event's tile position into whole-number coordinates and marks that tile as entered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BotMemory  {

    public IDictionary<int, IDictionary<int, BotTileMemory>> tiles = new Dictionary<int, IDictionary<int, BotTileMemory>>();
    public IDictionary<int, float> floatMemory = new Dictionary<int, float>();

    public BotMemory() {
        GameManager.instance.garbageCollector.RegisterNewObject(_class_name);
    }

    public string _class_name { get { return "BotMemory"; } }

    public void SetFloat(int memoryLocation, float value) {
        floatMemory[memoryLocation] = value;
    }

    /// <summary>
    /// A slot that was never set reads as 0, so GetFloat(5) before any SetFloat(5, …) returns 0.
    /// </summary>
    public float GetFloat(int memoryLocation) {
        if (!floatMemory.ContainsKey(memoryLocation)) {
            return 0;
        }
        return floatMemory[memoryLocation];
    }

    public void RememberTile(WorldEvent worldEvent) {
        // The casts truncate toward zero: x 2.7 gives 2, and -0.5 gives 0.
        var mid = worldEvent.tileObject.gameObject.transform.position;
        var tm = AddTileMemory((int)mid.x, (int)mid.y);
        tm.hasEntered = true;
    }

    /// <summary>
    /// Get-or-create: a second call with the same coordinates returns the same object, so
    /// hasEntered keeps its value.
    /// </summary>
    public BotTileMemory AddTileMemory(int x, int y) {
        if (tiles.ContainsKey(x) && tiles[x].ContainsKey(y)) {
            return tiles[x][y];
        }
        var tileMemory = new BotTileMemory();
        tileMemory.x = x;
        tileMemory.y = y;

        if (!tiles.ContainsKey(x)) {
            tiles.Add(x, new Dictionary<int, BotMemory.BotTileMemory>());
        }
        if (!tiles[x].ContainsKey(y)) {
            tiles[x].Add(y, tileMemory);
        }

        else {
            tileMemory = tiles[x][y];
        }
        return tileMemory;
    }

    /// <summary>
    /// Read-only lookup that returns null for an unknown tile and creates nothing.
    /// </summary>
    public BotTileMemory GetTileMemory(int x, int y) {
        if (!tiles.ContainsKey(x)) {
            return null;
        }
        if (!tiles[x].ContainsKey(y)) {
            return null;
        }
        return tiles[x][y];
    }

    /// <summary>
    /// Runs when the memory is collected: it deregisters and empties the nested dictionaries.
    /// </summary>
    ~BotMemory() {
        GameManager.instance.garbageCollector.DeregisterObject(_class_name);
        foreach (var ys in tiles.Values) {
            ys.Clear();
        }
        tiles.Clear();
        tiles = null;
    }

    /// <summary>
    /// One remembered grid cell; hasEntered stays false until RememberTile marks it.
    /// </summary>
    public class BotTileMemory {

        public int x;
        public int y;
        public bool hasEntered;


        public BotTileMemory() {
            GameManager.instance.garbageCollector.RegisterNewObject(_class_name);
        }

        public string _class_name { get { return "BotMemory_TileMemoryX"; } }

        ~BotTileMemory() {
            GameManager.instance.garbageCollector.DeregisterObject(_class_name);
        }
    }
}
