using System.Collections.Generic;

/// <summary>
/// Breeds a child of each parent into the training.
/// </summary>
public class BreedAction
{
    public List<BotController> parents = new List<BotController>();
    public List<BotController> children = new List<BotController>();

    public void AddParent(BotController botController)
    {
        parents.Add(botController);
    }

    public void Populate()
    {
        foreach (var parent in parents) {
            children.Add(GameManager.instance.botManager.InitNewBot(parent));
        }
    }
}
