/*
 * Holds the game's shared state and drives it. Awake publishes the static instance and builds the
 * object counter, the bot manager with its brain maker, and the saved room index. Start then opens
 * the room list, and each Update ticks the current mode while the game is unpaused. Panels and
 * actions reach everything through the instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start of the game: holds the managers, the room index, the selected room and the game mode.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// This is the GameManager whose Awake ran last; other classes reach the managers through it.
    /// </summary>
    public static GameManager instance;
    public GarbageCollector garbageCollector;
    public BotManager botManager;
    public ChaosTrainerData chaosTrainerData;
    public TrainingRoomData trainingRoomData;
    public MenuManager menuManager;
    public CameraManager cameraManager;
    public PrefabManager prefabManager;
    public GameMode gameMode;
    /// <summary>
    /// Tiles are keyed by (x, y). BotController.Tick treats a missing key as a wall.
    /// </summary>
    public IDictionary<(int, int), TileObject> tileObjects = new Dictionary<(int, int), TileObject>();
    /// <summary>
    /// The game starts paused, so Update ticks no mode until Resume is called, and gameMode may
    /// still be null until then.
    /// </summary>
    protected bool paused = true;

    void Awake()
    {
        instance = this;
        garbageCollector = new GarbageCollector();
        botManager = gameObject.AddComponent<BotManager>();
        botManager.brainMaker = new BrainMaker();
        chaosTrainerData = ChaosTrainerData.Load();
    }

    void Start()
    {
        menuManager.ShowTrainingRoomList();
    }

    void Update()
    {
        if (!paused) {
            gameMode.Tick();
        }
    }

    public void Pause()
    {
        paused = true;
    }

    public void Resume()
    {
        paused = false;
    }

    public void SetGameMode(GameMode mode)
    {
        gameMode = mode;
        // The new mode's Start runs as soon as it is set, before its first Tick.
        gameMode.Start();
    }

    public void SetTrainingRoom(ChaosTrainerData.TrainingRoomBasicData trainingRoomBasicData)
    {
        trainingRoomData = TrainingRoomData.LoadFromLocal(trainingRoomBasicData.fileLoc, true);
    }

    /// <summary>
    /// Destroys the room's tiles and every bot with its entity.
    /// </summary>
    public void DestroyEverything()
    {
        foreach (var tileObject in tileObjects.Values) {
            Destroy(tileObject.gameObject);
        }
        tileObjects.Clear();
        // Each bot's entity is detached before the bot itself is destroyed. Both maps are cleared
        // only after the loop, because clearing them during the Concat enumeration would break it.
        foreach (var bot in botManager.bots.Values.Concat(botManager.longStoredBots.Values)) {
            if (bot.HasAttachedEntity()) {
                bot.DetachEntity();
            }
            Destroy(bot);
        }
        botManager.bots.Clear();
        botManager.longStoredBots.Clear();
    }
}
