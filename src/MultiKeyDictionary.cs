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
            // Reads of a missing key add an empty inner table.
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, T3>());
 
            Dictionary<T2, T3> t;
            TryGetValue(key, out t);
            return t;
        }
    }
 
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> t;
        // Unlike the indexer, this never adds a table.
        TryGetValue(key1, out t);
 
        if (t == null)
            return false;
 
        return t.ContainsKey(key2);
    }
}
