/*
 * Adds no members, so it behaves exactly as List itself.
 */
using System.Collections.Generic;

namespace ScScripts.Common
{
    public class ListView<T> : List<T>
    {
    }
}
