/*
 * Holds one reference per menu panel and switches them by activating or deactivating their game
 * objects. HideOverlays closes the overlay panels, and HideAllMenues also closes the edit, run,
 * challenge, detail and left bar panels. The room list and room edit views hide the rest first and
 * then open their own panel. ShowBotDetail opens the detail panel on top of whatever is already
 * showing.
 */
using UnityEngine;

/// <summary>
/// Holds the menu panels and shows and hides them.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public GameObject mainMenuPanel;
    public TrainingRoomListPanel trainingRoomListPanel;
    public TrainingRoomEditPanel trainingRoomEditPanel;
    public TrainingRoomRunPanel trainingRoomRunPanel;
    public ChallengeRunPanel challengeRunPanel;
    public TrainBasicMainMenuBarLeftPanel trainBasicMainMenuBarLeftPanel;
    public SpeciesListPanel speciesListPanel;
    public TrainingRoomStateManagmentPanel trainingRoomStateManagmentPanel;
    public BotBreedingPanel botBreedingPanel;
    public SpeciesStatsPanel speciesStatsPanel;
    public TrainingRoomSettingsPanel trainingRoomSettingsPanel;
    public TrainingRoomResultsPanel trainingRoomResultsPanel;
    public BotDetailPanel botDetailPanel;

    /// <summary>
    /// These six panels are opened over a main view, so closing them leaves the view underneath as
    /// it is.
    /// </summary>
    public void HideOverlays()
    {
        speciesListPanel.gameObject.SetActive(false);
        trainingRoomStateManagmentPanel.gameObject.SetActive(false);
        botBreedingPanel.gameObject.SetActive(false);
        speciesStatsPanel.gameObject.SetActive(false);
        trainingRoomSettingsPanel.gameObject.SetActive(false);
        trainingRoomResultsPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The main menu and its room list stay as they are.
    /// </summary>
    public void HideAllMenues()
    {
        HideOverlays();
        trainingRoomEditPanel.gameObject.SetActive(false);
        trainingRoomRunPanel.gameObject.SetActive(false);
        challengeRunPanel.gameObject.SetActive(false);
        botDetailPanel.gameObject.SetActive(false);
        trainBasicMainMenuBarLeftPanel.gameObject.SetActive(false);
    }

    public void ShowTrainingRoomList()
    {
        // Everything else is hidden first. The main menu must then be active, or the room list
        // inside it stays invisible even when it is active itself.
        HideAllMenues();
        mainMenuPanel.SetActive(true);
        trainingRoomListPanel.gameObject.SetActive(true);
        // Show runs after activation, so the list fills while it is already visible.
        trainingRoomListPanel.Show();
    }

    /// <summary>
    /// A null room makes the edit panel's Save create a new one.
    /// </summary>
    public void ShowTrainingRoomEdit(TrainingRoomData trainingRoomData)
    {
        // The room is stored before the panel opens, so the edit panel works on this room. A null
        // value clears any earlier selection.
        GameManager.instance.trainingRoomData = trainingRoomData;
        HideAllMenues();
        trainingRoomEditPanel.gameObject.SetActive(true);
    }

    public void ShowBotDetail(BotController botController)
    {
        // BotDetailPanel.Show activates the panel itself, so nothing is hidden or shown here.
        botDetailPanel.Show(botController);
    }
}
