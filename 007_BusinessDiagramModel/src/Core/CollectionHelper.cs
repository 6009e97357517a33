/*
 * Extension method that adds an entry only when the key is absent and reports whether it did so. A
 * null dictionary returns false, and an existing value is left unchanged.
 */
using System.Collections.Generic;

namespace BusinessDiagramModel.Core
{
    internal static class CollectionHelper
    {
        public static bool TryAddToDictionary<TKey, TValue>(this IDictionary<TKey, TValue> dic, TKey key, TValue value)
        {
            if (dic != null && !dic.ContainsKey(key))
            {
                dic.Add(key, value);

                return true;
            }

            return false;
        }
    }
}
