/*
 * Rebuilds a bot list on each Setup by destroying the previous entries and then instantiating one
 * prefab per bot under contentPanel. Each entry's BotSingleButton wires its click to
 * onSelectBotController, which listeners subscribe to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A list of bots, one BotSingleButton each. Clicking one invokes onSelectBotController.
/// </summary>
public class BotListScrollView : MonoBehaviour
{
    public UnityEvent<BotController, BotSingleButton> onSelectBotController = new UnityEvent<BotController, BotSingleButton>();
    public GameObject prefab;
    public Transform contentPanel;
    /// <summary>
    /// Remembers the instances made by the last Setup, so that the next Setup can destroy them
    /// before building new ones.
    /// </summary>
    protected List<GameObject> entries = new List<GameObject>();

    public void Setup(List<BotController> botControllers)
    {
        foreach (var entry in entries) {
            Destroy(entry);
        }
        entries.Clear();

        foreach (var botController in botControllers) {
            var obj = Instantiate(prefab);
            obj.transform.SetParent(contentPanel, false);
            obj.GetComponent<BotSingleButton>().Setup(botController, this);
            entries.Add(obj);
        }
    }
}
