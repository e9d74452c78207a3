using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A species: the bots that descend from one root bot. historicalHighScores is keyed by the
/// generation counted from startAge.
/// </summary>
public class SpeciesObject
{
    public string id;
    public int startAge;
    public float highScore;
    public IDictionary<int, float> historicalHighScores = new Dictionary<int, float>();
    public List<BotController> highScoringBots = new List<BotController>();

    public SpeciesObject(string _id, int _startAge, BotController founder)
    {
        id = _id;
        startAge = _startAge;
        highScoringBots.Add(founder);
    }

    public BotController GetRandomHighScoringBotController()
    {
        return highScoringBots[Random.Range(0, highScoringBots.Count)];
    }
}
