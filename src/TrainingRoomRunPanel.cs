using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This handles the new panel which offers a choice to challenge a map in the world or edit or train the bot on the map
/// Its kind of like the select mode panel but for choosing what to do with the existing map in the training room panel
/// </summary>
public class TrainingRoomRunPanel: MonoBehaviour
{
    public Button challengeButton;
    public Button editButton;
    public Button trainButton;
    public Button backButton;

    /// <summary>
    /// Setup callbacks
    /// </summary>
    void Start()
    {
        challengeButton.onClick.AddListener(ChallengeButtonClickEvent);
        editButton.onClick.AddListener(EditButtonClickEvent);
        trainButton.onClick.AddListener(TrainButtonClickEvent);
        backButton.onClick.AddListener(BackButtonClickEvent);
    }

    void Update()
    {

    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    void BackButtonClickEvent()
    {
        GameManager.instance.menuManager.HideAllMenues();
        // Going back rebuilds the room list from the saved index.
        GameManager.instance.menuManager.trainingRoomListPanel.Show();
    }

    void TrainButtonClickEvent()
    {
        // Training resumes play right away. Editing only swaps the game mode, without resuming or
        // hiding menus.
        GameManager.instance.SetGameMode(new TrainBasicGameMode());
        GameManager.instance.Resume();
    }

    void EditButtonClickEvent()
    {
        GameManager.instance.SetGameMode(new EditTrainingRoomBasicGameMode());
    }

    void ChallengeButtonClickEvent()
    {
        GameManager.instance.menuManager.HideAllMenues();
        GameManager.instance.SetGameMode(new ChallengeBasicGameMode());
        GameManager.instance.menuManager.challengeRunPanel.Show();
    } 
}
