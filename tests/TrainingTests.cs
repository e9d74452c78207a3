/*
 * xUnit play tests cover three things: a training run that closes generations and records their
 * scores; the bot manager's ids, removal, long-term storage, re-registration and cleanup; and bot
 * memory's float slots and tile recall. A tile is stored under whole-number coordinates taken from
 * its position, so position 2.7, -0.5 lands at 2, 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainingTests : PlayTest
{
    [Fact]
    public void TrainingClosesGenerationsScoredFromTheBotsTiles()
    {
        var mode = Train(300);
        var botManager = GameManager.instance.botManager;
        // The loop waits for the generation counter to move past this value, so the test sees at
        // least one more generation close.
        var closed = mode.trainBasicGameModeSaveStateData.generation;
        while (mode.trainBasicGameModeSaveStateData.generation == closed) {
            scene.Frames(1);
        }
        var generations = mode.trainBasicGameModeSaveStateData.generationScores;

        Assert.True(generations.Count >= 3);
        // Each closed generation adds exactly one score entry, and the entries are numbered from
        // 0.
        Assert.Equal(generations.Count, mode.trainBasicGameModeSaveStateData.generation);
        Assert.Equal(Enumerable.Range(0, generations.Count), generations.Select(g => g.generation));
        Assert.All(generations, g => Assert.True(g.min <= g.median && g.median <= g.max && g.min <= g.mean && g.mean <= g.max));
        // There is one population per closed generation plus the one still running, so 3 closed
        // generations mean 4 populations.
        Assert.Equal(TrainBasicGameMode.population * (generations.Count + 1), botManager.botCount);
        Assert.Contains(botManager.bots.Values.Concat(botManager.longStoredBots.Values), b => b.nNet.generation >= 2 && b.id.StartsWith("bot_" + b.nNet.generation + "_"));

        var leaders = mode.globalLeaderBoard.GetBotControllers();
        Assert.Equal(generations.Max(g => g.max), mode.globalLeaderBoard.highScore);
        Assert.All(leaders, b => Assert.Equal(mode.globalLeaderBoard.highScore, b.GetScore()));
        // A bot stays in long-term storage only as a global leader or as one of its species' high
        // scorers.
        Assert.All(botManager.longStoredBots.Values, b => Assert.True(leaders.Contains(b)
            || mode.speciesManager.species[b.nNet.speciesId].highScoringBots.Contains(b)));
        // botCount counts every bot ever created, so it outgrows the live and stored bots once any
        // have been destroyed.
        Assert.True(botManager.longStoredBots.Count + botManager.bots.Count < botManager.botCount);
    }

    [Fact]
    public void BotManagerIdsGenerationsReRegisteringAndCleanUps()
    {
        Train(0);
        var botManager = GameManager.instance.botManager;

        var root = botManager.InitNewBot();
        var child = botManager.InitNewBot(root);
        // The id suffix is the running botCount, which is 10 here, and a child takes its parent's
        // generation plus one.
        Assert.Equal("bot_0_10", root.id);
        Assert.Equal("bot_1_11", child.id);
        Assert.Equal(1, child.nNet.generation);
        Assert.Equal(root.nNet.speciesId, child.nNet.speciesId);

        // Remove only marks the bot, and CleanUpBotList later moves it into longStoredBots and
        // detaches its entity.
        botManager.Remove(child.id);
        Assert.True(botManager.bots.ContainsKey(child.id));
        botManager.CleanUpBotList();
        Assert.False(botManager.bots.ContainsKey(child.id));
        Assert.Same(child, botManager.longStoredBots[child.id]);
        Assert.False(child.HasAttachedEntity());

        // Passing false re-registers the existing bot, so botCount stays at 12.
        Assert.Same(child, botManager.InitNewBot(child, false));
        Assert.True(botManager.bots.ContainsKey(child.id));
        Assert.True(child.HasAttachedEntity());
        Assert.Equal(12, botManager.botCount);

        // With readyForCleanup set, cleanup destroys the bot instead of storing it, and Unity's ==
        // then reports it as null.
        root.readyForCleanup = true;
        botManager.Remove(root.id);
        botManager.Remove("unknown");
        botManager.CleanUpBotList();
        Assert.True(root == null);
        Assert.False(botManager.longStoredBots.ContainsKey(root.id));

        botManager.CleanUpLongTermBotList();
        Assert.True(botManager.longStoredBots.ContainsKey(child.id));
        child.readyForCleanup = true;
        botManager.CleanUpLongTermBotList();
        Assert.False(botManager.longStoredBots.ContainsKey(child.id));
        Assert.True(child == null);
    }

    [Fact]
    public void BotMemoryFloatsAndTiles()
    {
        var memory = new BotMemory();
        Assert.Equal(0, memory.GetFloat(3));
        memory.SetFloat(3, 1.5f);
        Assert.Equal(1.5f, memory.GetFloat(3));

        var tile = new GameObject("tile").AddComponent<TileObject>();
        tile.transform.position = new Vector3(2.7f, -0.5f, 0);
        var worldEvent = new WorldEvent();
        worldEvent.tileObject = tile;
        // Remembering the same tile twice keeps a single entry, and tiles is keyed first by x.
        memory.RememberTile(worldEvent);
        memory.RememberTile(worldEvent);

        Assert.True(memory.GetTileMemory(2, 0).hasEntered);
        Assert.Single(memory.tiles);
        Assert.Single(memory.tiles[2]);
        Assert.Null(memory.GetTileMemory(3, 0));
        Assert.Null(memory.GetTileMemory(2, 1));
    }
}
