using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Objects kept for reuse: an inactive one is free.
/// </summary>
public class ObjectPoolCollection
{
    public List<GameObject> objects = new List<GameObject>();

    /// <summary>
    /// Returns null when every object is in use.
    /// </summary>
    public GameObject GetInActive()
    {
        return objects.Find(obj => obj != null && !obj.activeSelf);
    }
}
