/*
 * Rebuilds the species list on each Setup: it destroys the old entries, then instantiates one
 * prefab per species under contentPanel. Each entry's label is set to its id and best score, and
 * its click invokes onSelectSpeciesObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A list of species, each with its best score. Clicking one invokes onSelectSpeciesObject.
/// </summary>
public class SpeciesListSelectScrollView : MonoBehaviour
{
    public UnityEvent<SpeciesObject> onSelectSpeciesObject = new UnityEvent<SpeciesObject>();
    public GameObject prefab;
    public Transform contentPanel;
    protected List<GameObject> entries = new List<GameObject>();

    public void Setup(List<SpeciesObject> speciesObjects)
    {
        foreach (var entry in entries) {
            Destroy(entry);
        }
        entries.Clear();

        foreach (var speciesObject in speciesObjects) {
            var obj = Instantiate(prefab);
            obj.transform.SetParent(contentPanel, false);
            // For example, a species "species_0" with a high score of 12 shows "species_0 12".
            obj.GetComponentInChildren<Text>().text = speciesObject.id + " " + speciesObject.highScore;
            // The foreach variable is captured fresh for each iteration, so every button reports
            // its own species.
            obj.GetComponent<Button>().onClick.AddListener(() => onSelectSpeciesObject.Invoke(speciesObject));
            entries.Add(obj);
        }
    }
}
