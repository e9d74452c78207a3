using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// buttons and handlers for the new training room page which is in the game mode chooser panel
/// each time this is shown it nukes and rebuilds the whole list. this could cause a performance
/// issue on a user with a bunch of levels. 
/// </summary>
public class TrainingRoomListPanel: MonoBehaviour
{ 
    public Button trainingRoomNewButton;
    public Button trainingRoomImportButton;
    public GameObject prefab;
    public Transform contentPanel;
    public Text infoText;
    public InputField fileLocInputField;
    public List<TrainingRoomSingleButton> trainingRoomSingleButtons = new List<TrainingRoomSingleButton>();

    /// <summary>
    /// callbacks
    /// </summary>
    void Start()
    {
        trainingRoomNewButton.onClick.AddListener(TrainingRoomNewButtonClickEvent);
        trainingRoomImportButton.onClick.AddListener(TrainingRoomImportButtonClickEvent);

    }

    void Update()
    {
        
    }

    /// <summary>
    /// new
    /// </summary>
    void TrainingRoomNewButtonClickEvent()
    {
        GameManager.instance.menuManager.ShowTrainingRoomEdit(null);
    }

    /// <summary>
    /// import new training room
    /// </summary>
    void TrainingRoomImportButtonClickEvent()
    {
        infoText.color = Color.white;

        string fileLoc = fileLocInputField.text;

        if (fileLoc.Length == 0) {
            infoText.text = "Failed to import file. Path is messed up";
            infoText.color = Color.red;
            return;
        }

        if (!System.IO.File.Exists(fileLoc)) {
            infoText.text = "Failed to import file. File doesn't exist";
            infoText.color = Color.red;
            return;
        }

        // LoadFromLocal signals a parse failure by returning null.
        var trainingRoomData = TrainingRoomData.LoadFromLocal(fileLoc, false);

        if (trainingRoomData == null) {
            infoText.text = "Failed to import file. JSON parse failed";
            infoText.color = Color.red;
            return;
        }

        // The imported room is copied into the persistent save_data folder. Its file is named as a new
        // room's is, with only the letters, digits, spaces and hyphens of its name, and a room whose
        // file name is taken is not imported.
        trainingRoomData.fileLoc = Application.persistentDataPath + "/save_data/" + new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9 -]").Replace(trainingRoomData.name, string.Empty);

        if (GameManager.instance.chaosTrainerData.trainingRooms.Exists(room => room.fileLoc == trainingRoomData.fileLoc)) {
            infoText.text = "Failed to import file. A room with that name exists";
            infoText.color = Color.red;
            return;
        }

        trainingRoomData.Save();
        var data = new ChaosTrainerData.TrainingRoomBasicData(trainingRoomData.name);
        data.fileLoc = trainingRoomData.fileLoc;
        data.name = trainingRoomData.name;
        // The room is added to the index and the index is saved, so it appears after a restart.
        GameManager.instance.chaosTrainerData.trainingRooms.Add(data);
        GameManager.instance.chaosTrainerData.Save();

        infoText.text = "Successfully Imported: " + trainingRoomData.name;
        this.Show();
    }


    /// <summary>
    /// Show
    /// </summary>
    public void Show()
    {
        foreach (var trainingRoomSingleButton in this.trainingRoomSingleButtons)
        {
            if (trainingRoomSingleButton != null)
            {
                // Both the button's GameObject and its component are destroyed. Entries already
                // destroyed elsewhere are skipped by the null check.
                Destroy(trainingRoomSingleButton.gameObject);
                Destroy(trainingRoomSingleButton);
            }
        }

        trainingRoomSingleButtons.Clear();

        // One button is built per room in the index, in stored order.
        for (var i = 0 ; i < GameManager.instance.chaosTrainerData.trainingRooms.Count; i++)
        {
            var obj = GameObject.Instantiate(prefab);
            obj.transform.SetParent(null);
            obj.SetActive(true);
            obj.transform.SetParent(contentPanel, false);
            var singleButton = obj.GetComponent<TrainingRoomSingleButton>();
            singleButton.Setup(GameManager.instance.chaosTrainerData.trainingRooms[i], this);
            this.trainingRoomSingleButtons.Add(singleButton);
        }
    }

    /// <summary>
    /// when user selects a room from the list
    /// </summary>
    /// <param name="trainingRoomBasicData"></param>
    public void SelectTrainingRoom(ChaosTrainerData.TrainingRoomBasicData trainingRoomBasicData)
    {
        GameManager.instance.SetTrainingRoom(trainingRoomBasicData);
        GameManager.instance.menuManager.HideAllMenues();
        GameManager.instance.menuManager.trainingRoomRunPanel.Show();
    }
}
