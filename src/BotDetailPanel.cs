/*
 * Opens the detail panel with one bot's id, its net's generation and its score (the number of
 * tiles it entered).
 */
using UnityEngine;
using UnityEngine.UI;

public class BotDetailPanel : MonoBehaviour
{
    public Text detailText;

    public void Show(BotController botController)
    {
        this.gameObject.SetActive(true);
        detailText.text = "Id: " + botController.id + " Generation: " + botController.nNet.generation + " Score: " + botController.GetScore();
    }
}
