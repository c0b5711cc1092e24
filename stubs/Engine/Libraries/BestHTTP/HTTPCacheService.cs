// Stand-in for BestHTTP's cache: this stand-in keeps no cache, so there is nothing to delete.
using System;

namespace BestHTTP.Caching
{
    public static class HTTPCacheService
    {
        public static void DeleteEntity(Uri uri, bool removeFromLibrary)
        {
        }
    }
}
