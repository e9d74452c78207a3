using System.Linq;
using UnityEngine;

/// <summary>
/// A bot: its brain, its biology, its memory and the entity it drives through the room.
/// </summary>
public class BotController : ScriptableObject {

    static readonly int[,] directions = { { 0, 1 }, { 1, 0 }, { 0, -1 }, { -1, 0 } };
    public string id;
    public NNet nNet;
    public BotBiology botBiology;
    public BotEntity entity;
    public BotMemory botMemory;
    public bool readyForCleanup;
    public int age;

    public void Init(string _id) {
        id = _id;
        botMemory = new BotMemory();
    }

    public void AttachBrain(NNet _nNet) {
        nNet = _nNet;
    }

    public bool HasAttachedEntity() {
        return entity != null;
    }

    public void DetachEntity() {
        Destroy(entity.gameObject);
        entity = null;
    }

    /// <summary>
    /// The number of tiles the bot has entered.
    /// </summary>
    public float GetScore() {
        return botMemory.tiles.Values.Sum(ys => ys.Values.Count(t => t.hasEntered));
    }

    /// <summary>
    /// Senses the four tiles around the entity, lets the net pick one and moves there unless it is a
    /// wall. Lava, or reaching the lifespan, kills the bot.
    /// </summary>
    public void Tick() {
        var inputs = new float[NNet.inputCount];
        var neighbours = new TileObject[4];
        for (var i = 0; i < 4; i++) {
            var x = entity.tile.tile.x + directions[i, 0];
            var y = entity.tile.tile.y + directions[i, 1];
            GameManager.instance.tileObjects.TryGetValue((x, y), out neighbours[i]);
            var type = neighbours[i] == null ? TileObject.WALL : neighbours[i].tile.type;
            inputs[i] = type == TileObject.WALL ? -1 : type == TileObject.LAVA ? -0.5f : 1;
            var tileMemory = botMemory.GetTileMemory(x, y);
            inputs[4 + i] = tileMemory != null && tileMemory.hasEntered ? 1 : 0;
        }

        var choice = nNet.Forward(inputs);
        if (inputs[choice] != -1) {
            var next = neighbours[choice];
            entity.MoveTo(next);
            var worldEvent = new WorldEvent();
            worldEvent.tileObject = next;
            botMemory.RememberTile(worldEvent);
            if (next.tile.type == TileObject.LAVA) {
                entity.alive = false;
            }
        }

        age++;
        if (age >= botBiology.lifespan) {
            entity.alive = false;
        }
    }
}
