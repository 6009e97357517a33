// Stands in for the outside utility library dotNetX (no package served), the member 008's diagram items call:
// a value added under a key that the dictionary does not hold yet (a value already there is kept).
using System.Collections.Generic;

namespace dotNetX
{
    public static partial class CollectionExtensions
    {
        public static bool TryAddToDictionary<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
                return false;
            dictionary.Add(key, value);
            return true;
        }
    }
}
