using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An entry of the room list: shows the room's name and selects the room when clicked.
/// </summary>
public class TrainingRoomSingleButton : MonoBehaviour
{
    public void Setup(ChaosTrainerData.TrainingRoomBasicData trainingRoomBasicData, TrainingRoomListPanel trainingRoomListPanel)
    {
        GetComponentInChildren<Text>().text = trainingRoomBasicData.name;
        GetComponent<Button>().onClick.AddListener(() => trainingRoomListPanel.SelectTrainingRoom(trainingRoomBasicData));
    }
}
