using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An entry of a bot list: shows the bot's id and score.
/// </summary>
public class BotSingleButton : MonoBehaviour
{
    public void Setup(BotController botController, BotListScrollView botListScrollView)
    {
        GetComponentInChildren<Text>().text = botController.id + " " + botController.GetScore();
        GetComponent<Button>().onClick.AddListener(() => botListScrollView.onSelectBotController.Invoke(botController, this));
    }
}
