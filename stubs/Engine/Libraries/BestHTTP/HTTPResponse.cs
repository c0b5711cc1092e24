// Stand-in for BestHTTP's HTTPResponse: status, body, and the fragments of a streamed download.
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        internal List<byte[]> fragments;

        internal HTTPResponse(int statusCode, string message)
        {
            StatusCode = statusCode;
            Message = message;
        }

        public int StatusCode { get; private set; }

        public string Message { get; private set; }

        public bool IsSuccess
        {
            get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; }
        }

        public byte[] Data { get; internal set; }

        public string DataAsText
        {
            get { return Data == null ? string.Empty : Encoding.UTF8.GetString(Data); }
        }

        public bool IsStreamingFinished { get; internal set; }

        // Hands out the fragments that arrived since the last call.
        public List<byte[]> GetStreamedFragments()
        {
            List<byte[]> list = fragments;
            fragments = null;
            return list;
        }
    }
}
