// Stand-in for BestHTTP's HTTPManager: the requests sent and not yet finished or taken out.
using System.Collections.Generic;

namespace BestHTTP
{
    public static class HTTPManager
    {
        static readonly List<HTTPRequest> queue = new List<HTTPRequest>();

        internal static void Add(HTTPRequest request)
        {
            lock (queue)
            {
                queue.Add(request);
            }
        }

        public static void RemoveFromQueue(HTTPRequest request)
        {
            lock (queue)
            {
                queue.Remove(request);
            }
        }
    }
}
