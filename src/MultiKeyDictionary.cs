/*
 * Two-level dictionary where the first key picks an inner dictionary keyed by the second; reading
 * the indexer creates a missing inner dictionary, so d[a][b] = v needs no setup.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3>:Dictionary<T1, Dictionary<T2, T3>>
{
    public MultiKeyDictionary()
    {
    }
 
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, T3>());
 
            Dictionary<T2, T3> inner;
            TryGetValue(key, out inner);
            return inner;
        }
    }
 
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> inner;
        TryGetValue(key1, out inner);
 
        // TryGetValue leaves inner null for an absent key1, so this check never adds an entry.
        if (inner == null)
            return false;
 
        return inner.ContainsKey(key2);
    }
}
