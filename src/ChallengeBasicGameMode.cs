/// <summary>
/// A game mode that uses only GameMode's empty start, tick and bot-init.
/// </summary>
public class ChallengeBasicGameMode : GameMode
{
}
