/*
 * Passes the species map's values, in the map's own order, to the list view.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpeciesListPanel : MonoBehaviour
{
    public SpeciesListSelectScrollView speciesListSelectScrollView;

    public void Setup(IDictionary<string, SpeciesObject> species)
    {
        speciesListSelectScrollView.Setup(species.Values.ToList());
    }
}
