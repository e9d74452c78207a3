/*
 * Panel component whose Show only activates its own GameObject.
 */
using UnityEngine;

public class TrainingRoomStateManagmentPanel : MonoBehaviour
{
    public void Show()
    {
        this.gameObject.SetActive(true);
    }
}
