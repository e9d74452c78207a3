using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpeciesManager
{
    public IDictionary<string, SpeciesObject> species = new Dictionary<string, SpeciesObject>();

    /// <summary>
    /// Returns null when there is no species.
    /// </summary>
    public SpeciesObject GetRandom()
    {
        if (species.Count == 0) {
            return null;
        }
        return species.Values.ElementAt(Random.Range(0, species.Count));
    }
}
