/*
 * Panel component whose Show only activates its own GameObject.
 */
using UnityEngine;

public class TrainingRoomSettingsPanel : MonoBehaviour
{
    public void Show()
    {
        this.gameObject.SetActive(true);
    }
}
