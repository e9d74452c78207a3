using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

/// <summary>
/// This file handles the save/create button callback and selecting map templates
/// </summary>
public class TrainingRoomEditPanel : MonoBehaviour
{
    public Button trainingRoomSaveButton;
    public InputField trainingRoomNameInputField;
    public Dropdown trainingRoomTemplateDropdown;

    /// <summary>
    /// Setup button callbacks
    /// </summary>
    void Start()
    {
        trainingRoomSaveButton.onClick.AddListener(TrainingRoomSaveButtonClick);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// save button callback
    /// </summary>
    void TrainingRoomSaveButtonClick()
    {
        string originalName = trainingRoomNameInputField.text;
        // Only letters, digits, spaces and hyphens are kept. This cleaned name goes to room
        // creation, while the raw text is passed along as well.
        Regex rgx = new Regex("[^a-zA-Z0-9 -]");
        string name = rgx.Replace(originalName, string.Empty);

        if (GameManager.instance.trainingRoomData == null) 
        {
            GameManager.instance.trainingRoomData = GameManager.instance.chaosTrainerData.CreateTraingingRoom(name, originalName);
            SetupTemplate(GameManager.instance.trainingRoomData);
        } 
        else 
        { 
            // An existing room is renamed with the raw text, without the character filter applied
            // above.
            GameManager.instance.trainingRoomData.name = originalName;
        }
            
        GameManager.instance.trainingRoomData.Save(); 
        GameManager.instance.menuManager.ShowTrainingRoomList();
    }

    /// <summary>
    /// the ui means of sellecin a map view where you select tile type to fill the ground with
    /// </summary>
    /// <param name="trainingRoomData"></param>
    void SetupTemplate(TrainingRoomData trainingRoomData)
    { 
        // This builds a 9 by 9 room: the border cells are outer wall, row 4 inside the walls is
        // lava, and the rest is floor.
        for (var x = 0; x < 9; x++)
        {
            for (var y = 0; y < 9; y++)
            {
                if (y == 0 || y == 8 || x == 0 || x == 8)
                {
                    trainingRoomData.tiles.Add(new TrainingRoomData.Tile(x, y, "OuterWall1"));
                }
                else if (y == 4)
                {
                    trainingRoomData.tiles.Add(new TrainingRoomData.Tile(x, y, "LavaTile"));
                }
                else
                {
                    trainingRoomData.tiles.Add(new TrainingRoomData.Tile(x, y, "Floor1"));
                }
            }
        }
    }

    void Show()
    {
    }
}
