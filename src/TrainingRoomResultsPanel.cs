/*
 * Lists the bots on the current game mode's global leaderboard and opens the detail view of a bot
 * picked from that list. Show fetches the game mode again before filling the list, so the list
 * follows whichever mode is active when the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This hands the high score result screen. Hardly differnt than a leaderboard screen 
/// </summary>
public class TrainingRoomResultsPanel : MonoBehaviour
{
    public TrainBasicGameMode gameMode;
    public BotListScrollView botListScrollView;
    public Button closeButton;

    /// <summary>
    /// Setup callbacks
    /// </summary>
    void Start()
    {
        // The scroll view is looked up among the children here, replacing any reference set in the
        // inspector.
        botListScrollView = GetComponentInChildren<BotListScrollView>();
        botListScrollView.onSelectBotController.AddListener(OnBotSingleButtonClickEvent);
        closeButton.onClick.AddListener(CloseButtonClickEvent);
    }

    void Update()
    {
        
    }

    public void Show()
    {
        gameMode = (TrainBasicGameMode)GameManager.instance.gameMode;
        SetupBotList();
        this.gameObject.SetActive(true);
    }

    public void SetupBotList()
    {
        if (gameMode.globalLeaderBoard == null)
        {
            // With no leaderboard, the scroll view keeps whatever it last showed.
            return;
        }
        var botControllers = gameMode.globalLeaderBoard.GetBotControllers();
        botListScrollView.Setup(botControllers);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="botController"></param>
    /// <param name="botSingleButton"></param>
    public void OnBotSingleButtonClickEvent(BotController botController, BotSingleButton botSingleButton)
    {
        GameManager.instance.menuManager.ShowBotDetail(botController);
        GameManager.instance.menuManager.HideOverlays();
    }

    void CloseButtonClickEvent()
    {
        this.gameObject.SetActive(false);
    }
}
