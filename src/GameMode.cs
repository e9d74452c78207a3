/// <summary>
/// The base of the game modes. GameManager starts a mode when it is set and ticks it each frame.
/// </summary>
public class GameMode
{
    public virtual void Start() { }

    public virtual void Tick() { }

    public virtual void OnInitBot(BotController botController) { }
}
