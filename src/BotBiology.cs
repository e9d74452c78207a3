using UnityEngine;

/// <summary>
/// A bot's body: how many ticks it lives.
/// </summary>
[System.Serializable]
public class BotBiology
{
    public int lifespan = 20;

    public BotBiology MutateRandom()
    {
        var botBiology = (BotBiology)MemberwiseClone();
        botBiology.lifespan = System.Math.Max(1, lifespan + Random.Range(-2, 3));
        return botBiology;
    }

    public void PopulateRandom()
    {
        lifespan = Random.Range(10, 31);
    }
}
