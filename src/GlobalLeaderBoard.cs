using System.Collections.Generic;

/// <summary>
/// The bots whose score matched the global high score at their death.
/// </summary>
public class GlobalLeaderBoard
{
    public float highScore;
    public List<BotController> botControllers = new List<BotController>();

    public List<BotController> GetBotControllers()
    {
        return botControllers;
    }
}
