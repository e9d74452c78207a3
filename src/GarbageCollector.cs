using System.Collections.Generic;

/// <summary>
/// Counts the live objects of each class name. Finalizers call it, so it locks.
/// </summary>
public class GarbageCollector
{
    protected IDictionary<string, int> counts = new Dictionary<string, int>();

    public void RegisterNewObject(string className)
    {
        Count(className, 1);
    }

    public void DeregisterObject(string className)
    {
        Count(className, -1);
    }

    protected void Count(string className, int change)
    {
        lock (counts) {
            int count;
            counts.TryGetValue(className, out count);
            counts[className] = count + change;
        }
    }
}
