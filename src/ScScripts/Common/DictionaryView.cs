/*
 * Adds no members, so it behaves exactly as Dictionary itself.
 */
using System.Collections.Generic;

namespace ScScripts.Common
{
    public class DictionaryView<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
