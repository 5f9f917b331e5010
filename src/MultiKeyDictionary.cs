/*
 * Two-level map keyed by T1 then T2; reading the indexer adds an empty inner dictionary for an
 * unseen outer key.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }

            TryGetValue(key, out Dictionary<T2, T3> val);
            return val;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        TryGetValue(key1, out Dictionary<T2, T3> val);
        // Unlike the indexer, this adds nothing; a missing outer key leaves val null and gives
        // false.
        return val == null ? false : val.ContainsKey(key2);
    }
}
