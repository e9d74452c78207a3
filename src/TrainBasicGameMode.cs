/*
 * Runs bot training in the loaded room, one generation at a time. Start builds a TileObject for
 * each room tile and creates the first population. OnInitBot places each bot on a random floor
 * tile and registers its species the first time that species id appears. Tick scores and removes
 * dead bots. Once none is alive, CloseGeneration summarises the scores into the save state, files
 * each species' best score into its history, clears the per-generation collections and breeds the
 * next population.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Trains a population of bots in the selected room, one generation after another.
/// </summary>
public class TrainBasicGameMode : GameMode
{
    /// <summary>
    /// Number of bots created at Start and again each time a generation closes.
    /// </summary>
    public const int population = 10;
    public SpeciesManager speciesManager = new SpeciesManager();
    public TrainBasicGameModeSaveStateData trainBasicGameModeSaveStateData = new TrainBasicGameModeSaveStateData();
    public GlobalLeaderBoard globalLeaderBoard = new GlobalLeaderBoard();
    /// <summary>
    /// Score of each bot scored in the current generation; CloseGeneration summarises it and then
    /// clears it.
    /// </summary>
    protected List<float> generationScores = new List<float>();
    /// <summary>
    /// Best score of each species id within the current generation.
    /// </summary>
    protected IDictionary<string, float> speciesGenerationHighScores = new Dictionary<string, float>();

    public override void Start()
    {
        var gameManager = GameManager.instance;
        gameManager.menuManager.HideAllMenues();
        gameManager.menuManager.mainMenuPanel.SetActive(false);
        gameManager.menuManager.trainBasicMainMenuBarLeftPanel.gameObject.SetActive(true);

        foreach (var tile in gameManager.trainingRoomData.tiles) {
            var prefab = gameManager.prefabManager.tiles.Find(t => t.name == tile.type);
            var tileObject = Object.Instantiate(prefab, new Vector3(tile.x, tile.y, 0), Quaternion.identity).AddComponent<TileObject>();
            tileObject.tile = tile;
            // Keyed by position, so a second tile at the same x and y replaces the first one in
            // the dictionary.
            gameManager.tileObjects[(tile.x, tile.y)] = tileObject;
        }

        // Called without a parent; OnInitBot registers the species of each new bot.
        for (var i = 0; i < population; i++) {
            gameManager.botManager.InitNewBot();
        }
    }

    /// <summary>
    /// The bot stands on a random floor tile. A root bot founds a species; a child's net carries its
    /// parent's species.
    /// </summary>
    public override void OnInitBot(BotController botController)
    {
        if (!botController.HasAttachedEntity()) {
            botController.entity = new GameObject(botController.id).AddComponent<BotEntity>();
        }
        var floors = GameManager.instance.tileObjects.Values.Where(t => t.tile.type == TileObject.FLOOR).ToList();
        botController.entity.MoveTo(floors[Random.Range(0, floors.Count)]);
        botController.entity.gameObject.SetActive(true);

        var speciesId = botController.nNet.speciesId;
        if (!speciesManager.species.ContainsKey(speciesId)) {
            speciesManager.species.Add(speciesId, new SpeciesObject(speciesId, trainBasicGameModeSaveStateData.generation, botController));
        }
    }

    public override void Tick()
    {
        var botManager = GameManager.instance.botManager;
        // Bots advance first, so a bot that dies during this tick is scored in the same tick.
        botManager.Tick();

        foreach (var id in botManager.BotIds()) {
            var bot = botManager.GetBot(id);
            if (bot.HasAttachedEntity() && !bot.entity.isAlive()) {
                ScoreDeadBot(bot);
                botManager.Remove(id);
            }
        }
        botManager.CleanUpBotList();
        botManager.CleanUpLongTermBotList();

        if (botManager.GetAliveBots().Count == 0) {
            CloseGeneration();
        }
    }

    /// <summary>
    /// The bot is kept by its species and by the leaderboard where it reaches their high score. Bots
    /// that a new high score pushes out, and a dead bot that neither keeps, are readyForCleanup.
    /// </summary>
    protected void ScoreDeadBot(BotController bot)
    {
        var score = bot.GetScore();
        var speciesObject = speciesManager.species[bot.nNet.speciesId];
        generationScores.Add(score);
        float best;
        // The first score of a species in a generation always lands, because TryGetValue fails;
        // later scores land only when higher, so 3, 5, 4 leaves 5.
        if (!speciesGenerationHighScores.TryGetValue(speciesObject.id, out best) || score > best) {
            speciesGenerationHighScores[speciesObject.id] = score;
        }

        // The dead bot starts in the list, so its own readyForCleanup is set too.
        var released = new List<BotController>() { bot };
        Keep(speciesObject.highScoringBots, ref speciesObject.highScore, bot, score, released);
        Keep(globalLeaderBoard.botControllers, ref globalLeaderBoard.highScore, bot, score, released);
        foreach (var releasedBot in released) {
            // This runs after both Keep calls, so a bot dropped by one board but held by the other
            // is not marked for cleanup.
            releasedBot.readyForCleanup = !globalLeaderBoard.botControllers.Contains(releasedBot)
                && !speciesManager.species[releasedBot.nNet.speciesId].highScoringBots.Contains(releasedBot);
        }
    }

    /// <summary>
    /// A lower score changes nothing, an equal score joins the list, and a higher score empties the
    /// list into released and takes its place. With highScore 5 and kept [A], B scoring 5 gives [A,
    /// B]; C scoring 7 then releases A and B and leaves [C] at 7.
    /// </summary>
    protected void Keep(List<BotController> kept, ref float highScore, BotController bot, float score, List<BotController> released)
    {
        if (score < highScore) {
            return;
        }
        if (score > highScore) {
            released.AddRange(kept);
            kept.Clear();
            highScore = score;
        }
        if (!kept.Contains(bot)) {
            kept.Add(bot);
        }
    }

    protected void CloseGeneration()
    {
        var saveState = trainBasicGameModeSaveStateData;
        // Sorted ascending copy. The median averages the two middle entries: for 1, 2, 3, 4 the
        // indexes are 1 and 2, which gives 2.5; for five scores both indexes are 2.
        var scores = generationScores.OrderBy(s => s).ToList();
        var result = new GenerationScoreResultData();
        result.generation = saveState.generation;
        result.max = scores[scores.Count - 1];
        result.min = scores[0];
        result.median = (scores[(scores.Count - 1) / 2] + scores[scores.Count / 2]) / 2;
        result.mean = scores.Average();
        saveState.generationScores.Add(result);

        foreach (var pair in speciesGenerationHighScores) {
            var speciesObject = speciesManager.species[pair.Key];
            // Keyed by generations since the species began: a startAge of 2 at generation 5 writes
            // key 3.
            speciesObject.historicalHighScores[saveState.generation - speciesObject.startAge] = pair.Value;
        }
        generationScores.Clear();
        speciesGenerationHighScores.Clear();
        saveState.generation++;

        for (var i = 0; i < population; i++) {
            // Each new bot gets a parent picked from the high-scoring bots of a random species.
            GameManager.instance.botManager.InitNewBot(speciesManager.GetRandom().GetRandomHighScoringBotController());
        }
    }
}
