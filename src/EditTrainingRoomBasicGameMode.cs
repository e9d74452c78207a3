/// <summary>
/// A game mode that adds nothing to GameMode's empty start and tick.
/// </summary>
public class EditTrainingRoomBasicGameMode : GameMode
{
}
