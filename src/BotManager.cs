/*
 * Keeps the live bots keyed by id, plus a second store of bots that have left play but cannot be
 * destroyed yet. InitNewBot makes bots in one of three ways: a fresh bot with a new network and
 * randomised biology, a child of a parent bot one generation higher, or the re-registration of an
 * existing controller. Every path ends by telling the game mode through OnInitBot. Removal is
 * deferred: Remove queues ids, CleanUpBotList later detaches them and either destroys them or
 * parks them, and CleanUpLongTermBotList destroys parked bots once their readyForCleanup flag is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BotManager : MonoBehaviour {

    public BrainMaker brainMaker;
    /// <summary>
    /// Added to each new id and incremented after each fresh or child bot is registered, so ids
    /// built here do not repeat while it only grows.
    /// </summary>
    public int botCount;
    /// <summary>
    /// Holds bots taken out of bots whose readyForCleanup was still false; only
    /// CleanUpLongTermBotList empties it.
    /// </summary>
    public IDictionary<string, BotController> longStoredBots = new Dictionary<string, BotController>();
    public IDictionary<string, BotController> bots = new Dictionary<string, BotController>();
    /// <summary>
    /// Ids queued by Remove and applied in CleanUpBotList, so bots is not changed while Tick or
    /// GetAliveBots enumerate its keys, which would throw.
    /// </summary>
    protected List<string> toRemove = new List<string>();

    /// <summary>
    /// Only bots with an attached entity are ticked; bots without a body stay registered but idle.
    /// </summary>
    public void Tick () {

        var keys = bots.Keys;
        foreach (var key in keys) {
            if (bots[key].HasAttachedEntity()) {
                bots[key].Tick();
            }
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an id that is not registered.
    /// </summary>
    public BotController GetBot(string _key) {
        return bots[_key];
    }

    /// <summary>
    /// Returns the dictionary's live key view, which reflects later adds and removals.
    /// </summary>
    public ICollection<string> BotIds() {
        return bots.Keys;
    }

    public BotController InitNewBot() {
        return InitNewBot(null);
    }

    public void Remove(string botId) {
        toRemove.Add(botId);
    }

    /// <summary>
    /// Ids no longer in bots, including duplicates already handled, are skipped. The entity is
    /// detached before the bot either is destroyed or is added once to longStoredBots.
    /// </summary>
    public void CleanUpBotList() {
        foreach (var id in toRemove) {
            if (bots.ContainsKey(id)) {
                var bot = bots[id];
                if (bot.HasAttachedEntity()) {
                    bot.DetachEntity();
                }
                if (bot.readyForCleanup) {
                    GameObject.Destroy(bot);
                }
                else if (!longStoredBots.ContainsKey(bot.id)) {
                    longStoredBots.Add(bot.id, bot);
                }
                bots.Remove(id);
            }
        }
        toRemove.Clear();
    }

    public void CleanUpLongTermBotList() {
        // A local list, so longStoredBots is not modified while its Values are enumerated.
        var toRemove = new List<string>();
        foreach (var bot in longStoredBots.Values) {
            if (bot.readyForCleanup) {
                toRemove.Add(bot.id);
            }
        }
        foreach (var id in toRemove) {
            if (longStoredBots.ContainsKey(id)) {
                var bot = longStoredBots[id];
                GameObject.Destroy(bot);
                longStoredBots.Remove(id);
            }
            else {
                Debug.LogError("Failed to remove form Bots List Long: " + id);
            }
        }
    }

    public BotController InitNewBot(BotController parentBotController) {
        return InitNewBot(parentBotController, true);
    }

    /// <summary>
    /// With spawnAsParent false, the given controller itself is reused: its entity is hidden and it
    /// is registered if absent, but it gets no new brain and botCount does not change.
    /// </summary>
    public BotController InitNewBot(BotController parentBotController, bool spawnAsParent) {
        NNet nNet = null;
        BotController botController = null;
        if (!spawnAsParent) {
            botController = parentBotController;
            if (botController.entity != null) {
                botController.entity.gameObject.SetActive(false);
            }
            if (!bots.ContainsKey(botController.id)) {
                bots.Add(botController.id, botController);
            }
            GameManager.instance.gameMode.OnInitBot(botController);
            return botController;
        }
        else if (parentBotController == null) {
            // Fresh bot: a new NNet is created and the id uses generation 0.
            int generation = 0;
            if (nNet != null) {
                generation = nNet.generation;
            }
            else {
                nNet = ScriptableObject.CreateInstance<NNet>();
            }

            // For example, with botCount 4 the id is "bot_0_4".
            var botId = "bot_" + generation + "_" + botCount;
            botController = ScriptableObject.CreateInstance<BotController>();
            botController.Init(botId);
            brainMaker.Populate(nNet);
            // Biology starts from the training room's template, mutated, then filled randomly.
            botController.botBiology = GameManager.instance.trainingRoomData.botBiologyData.MutateRandom();
            botController.botBiology.PopulateRandom();
        }
        else {
            // The child's network is rebuilt from the parent's serialized data. With a parent at
            // generation 2 and botCount 7, the id is "bot_3_7", and the parsed copy is raised to
            // generation 3.
            var nNetData = parentBotController.nNet.GetSerializer();
            var botId = "bot_" + (parentBotController.nNet.generation + 1) + "_" + botCount;
            botController = ScriptableObject.CreateInstance<BotController>();
            botController.Init(botId);
            var child = brainMaker.ParseNNetData(nNetData);
            child.generation++;
            if (child.generation != parentBotController.nNet.generation + 1) {
                throw new System.Exception("BotGeneration Missmatch");
            }

            // The generation check runs before and after Populate, so a change made while
            // populating raises an error.
            brainMaker.SetParentBotController1(parentBotController);
            child = brainMaker.Populate(child);

            if (child.generation != parentBotController.nNet.generation + 1) {
                throw new System.Exception("BotGeneration Missmatch");
            }
            botController.botBiology = parentBotController.botBiology.MutateRandom();
            nNet = child;
        }

        // Add throws if the id is already present.
        bots.Add(botController.id, botController);
        botController.AttachBrain(nNet);
        botCount++;

        GameManager.instance.gameMode.OnInitBot(botController);
        if (parentBotController != null && botController.nNet.generation != parentBotController.nNet.generation + 1) {
            throw new System.Exception("BotGeneration Missmatch: " + botController.nNet.generation + " != " + (parentBotController.nNet.generation + 1));
        }
        return botController;
    }

    /// <summary>
    /// Builds a new list of bots whose entity is attached and reports itself alive.
    /// </summary>
    public List<BotController> GetAliveBots() {
        var aliveBots = new List<BotController>();
        foreach (var id in bots.Keys) {
            var bot = bots[id];
            if (bot.HasAttachedEntity() && bot.entity.isAlive()) {
                aliveBots.Add(bot);
            }
        }
        return aliveBots;
    }
}
