using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// This class implements the behaviors for the buttons on the left of the main game menu screen. AKA Train screen
/// </summary>
public class TrainBasicMainMenuBarLeftPanel : MonoBehaviour
{
    public TrainBasicGameMode gameMode;
    public Button speciesListShowButton;
    public Button trainingRoomSaveStateButton;
    public Button speciesStatsShowButton;
    public Button botBreedingPanelShowButton;
    public Button trainingRoomSettingsButton;
    public Button trainingRoomResultsButton;
    public Button exitButton;

    /// <summary>
    /// Setupo button click callbacks
    /// </summary>
    void Start()
    {
        gameMode = (TrainBasicGameMode)GameManager.instance.gameMode;

        speciesListShowButton.onClick.AddListener(SpeciesListShowButtonClick);
        trainingRoomSaveStateButton.onClick.AddListener(TrainingRoomSaveStateButtonClickEvent);
        speciesStatsShowButton.onClick.AddListener(SpeciesStatsShowButtonClickEvent);
        botBreedingPanelShowButton.onClick.AddListener(BotBreedingPanelShowButtonClickEvent);
        trainingRoomSettingsButton.onClick.AddListener(TrainingRoomSettingsButtonClickEvent);
        trainingRoomResultsButton.onClick.AddListener(TrainingRoomResultsButtonEvent);
        exitButton.onClick.AddListener(ExitButtonClickEvent); 
    }

    void Update()
    {

    }

    /// <summary>
    /// Shows the list of all species of bot that are actively engaged in the tournament currenlty
    /// </summary>
    private void SpeciesListShowButtonClick()
    {
        GameManager.instance.menuManager.HideOverlays();
        gameMode = (TrainBasicGameMode)GameManager.instance.gameMode;

        GameManager.instance.menuManager.speciesListPanel.gameObject.SetActive(true);
        GameManager.instance.menuManager.speciesListPanel.Setup(gameMode.speciesManager.species);
    }

    /// <summary>
    /// Shows the save state panel. Where you save the game state, name and export the state. 
    /// </summary>
    private void TrainingRoomSaveStateButtonClickEvent()
    {
        GameManager.instance.menuManager.HideOverlays(); 
        GameManager.instance.menuManager.trainingRoomStateManagmentPanel.gameObject.SetActive(true);
        GameManager.instance.menuManager.trainingRoomStateManagmentPanel.Show();
    }

    /// <summary>
    /// The 2 current BOTs on display are from random breeding of two semi random species
    /// </summary>
    private void BotBreedingPanelShowButtonClickEvent()
    {
        GameManager.instance.menuManager.HideOverlays();
        gameMode = (TrainBasicGameMode)GameManager.instance.gameMode;
        SpeciesObject randomSpeciesObject1 = null;
        SpeciesObject randomSpeciesObject2 = null;

        // pick two random species that are not the same
        while(randomSpeciesObject1 == null || randomSpeciesObject2 == null) {
            randomSpeciesObject1 = gameMode.speciesManager.GetRandom();
            randomSpeciesObject2 = gameMode.speciesManager.GetRandom();

            if(randomSpeciesObject1.id == randomSpeciesObject2.id) {
                randomSpeciesObject2 = null;
            }
        }

        // make the breeding action and populate it with random high scoring botcontrollers of each species
        var breedAction = new BreedAction();
        // One parent comes from each chosen species, and Populate must run after both are added.
        breedAction.AddParent(randomSpeciesObject1.GetRandomHighScoringBotController());
        breedAction.AddParent(randomSpeciesObject2.GetRandomHighScoringBotController());
        breedAction.Populate();

        // Show the bredding results in the breeding panel
        GameManager.instance.menuManager.botBreedingPanel.gameObject.SetActive(true);
        GameManager.instance.menuManager.botBreedingPanel.Show(breedAction);
    }

    /// <summary>
    /// Show the max min avg median lines graph
    /// </summary>
    private void SpeciesStatsShowButtonClickEvent()
    {
        GameManager.instance.menuManager.HideOverlays();
        GameManager.instance.menuManager.speciesStatsPanel.gameObject.SetActive(true);
        GameManager.instance.menuManager.speciesStatsPanel.Show();
    }

    /// <summary>
    /// Show the settings maunu that drive the global world values
    /// </summary>
    private void TrainingRoomSettingsButtonClickEvent()
    {
        GameManager.instance.menuManager.HideOverlays();
        GameManager.instance.menuManager.trainingRoomSettingsPanel.Show();
    }

    /// <summary>
    /// Show a list of the higghes scoring bots globally this is a special queue of the high scoring bots flagged at their death time if the scroe matched the global high score
    /// </summary>
    private void TrainingRoomResultsButtonEvent()
    {
        GameManager.instance.menuManager.HideOverlays();
        GameManager.instance.menuManager.trainingRoomResultsPanel.Show();
    }

    /// <summary>
    /// Exit the game and reset the ui. Return to the game select screen
    /// </summary>
    private void ExitButtonClickEvent()
    {
        // Menus are hidden and the world is destroyed before pausing, so the main menu opens over
        // an empty, paused game.
        GameManager.instance.menuManager.HideAllMenues();
        GameManager.instance.DestroyEverything();
        GameManager.instance.Pause();
        GameManager.instance.menuManager.mainMenuPanel.gameObject.SetActive(true);
    }   

}
