/*
 * A panel whose only behaviour is to activate its own game object.
 */
using UnityEngine;

public class ChallengeRunPanel : MonoBehaviour
{
    public void Show()
    {
        this.gameObject.SetActive(true);
    }
}
