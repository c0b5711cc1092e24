// Stand-in for BestHTTP's HTTPRequest: one request over HttpClient on a worker task, its callbacks
// delivered on the engine's main loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);

    /// <summary>
    /// Only Get and Post exist in this stub, so Post is 1 here; BestHTTP's enum also has Head, Put,
    /// Delete, Patch and more, with Head before Post.
    /// </summary>
    public enum HTTPMethods
    {
        Get,
        Post,
    }

    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut,
    }

    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(20) })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan,
        };

        readonly HTTPMethods method;
        readonly OnRequestFinishedDelegate callback;
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<KeyValuePair<string, byte[]>> binaries = new List<KeyValuePair<string, byte[]>>();
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        long rangeStart = -1;

        public OnDownloadProgressDelegate OnProgress;

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            method = methodType;
            this.callback = callback;
            Timeout = TimeSpan.FromSeconds(60);
            StreamFragmentSize = 4 * 1024;
        }

        public Uri Uri { get; private set; }

        public HTTPRequestStates State { get; private set; }

        public Exception Exception { get; private set; }

        /// <summary>
        /// Stored but never read, since this stub keeps no cache; in BestHTTP, setting it keeps the
        /// request from reading or writing its cache.
        /// </summary>
        public bool DisableCache { get; set; }

        public TimeSpan Timeout { get; set; }

        public bool UseStreaming { get; set; }

        public bool EnableTimoutForStreaming { get; set; }

        public int StreamFragmentSize { get; set; }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddBinaryData(string fieldName, byte[] content)
        {
            binaries.Add(new KeyValuePair<string, byte[]>(fieldName, content));
        }

        public void SetRangeHeader(int firstBytePos)
        {
            rangeStart = firstBytePos;
        }

        public void Send()
        {
            State = HTTPRequestStates.Queued;
            HTTPManager.Add(this);
            Task.Run(Process);
        }

        public void Abort()
        {
            if (State >= HTTPRequestStates.Finished)
            {
                return;
            }
            State = HTTPRequestStates.Aborted;
            abort.Cancel();
        }

        async Task Process()
        {
            HTTPResponse response = null;
            HTTPRequestStates final = HTTPRequestStates.Finished;
            Exception error = null;
            using (CancellationTokenSource timeout = new CancellationTokenSource())
            using (CancellationTokenSource linked = CancellationTokenSource.CreateLinkedTokenSource(abort.Token, timeout.Token))
            {
                if (!UseStreaming || EnableTimoutForStreaming)
                {
                    timeout.CancelAfter(Timeout);
                }
                try
                {
                    EngineLoop.Post(() => Deliver(HTTPRequestStates.Processing, null, null));
                    using (HttpRequestMessage message = BuildMessage())
                    using (HttpResponseMessage reply = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, linked.Token))
                    {
                        response = new HTTPResponse((int)reply.StatusCode, reply.ReasonPhrase);
                        await ReadBody(reply, response, linked.Token);
                    }
                }
                catch (Exception e)
                {
                    response = null;
                    if (abort.IsCancellationRequested)
                    {
                        final = HTTPRequestStates.Aborted;
                    }
                    else if (timeout.IsCancellationRequested)
                    {
                        final = HTTPRequestStates.TimedOut;
                    }
                    else if (IsConnectTimeout(e))
                    {
                        final = HTTPRequestStates.ConnectionTimedOut;
                    }
                    else
                    {
                        final = HTTPRequestStates.Error;
                        error = e;
                    }
                }
            }
            EngineLoop.Post(() =>
            {
                HTTPManager.RemoveFromQueue(this);
                if (response != null && UseStreaming)
                {
                    response.IsStreamingFinished = true;
                }
                Exception = error;
                // An Abort made after the worker ended still wins.
                Deliver(State == HTTPRequestStates.Aborted ? HTTPRequestStates.Aborted : final, final == HTTPRequestStates.Finished ? response : null, null);
            });
        }

        HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(method == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, Uri);
            if (rangeStart >= 0)
            {
                message.Headers.Range = new RangeHeaderValue(rangeStart, null);
            }
            if (binaries.Count > 0)
            {
                MultipartFormDataContent form = new MultipartFormDataContent();
                foreach (KeyValuePair<string, string> field in fields)
                {
                    form.Add(new StringContent(field.Value), field.Key);
                }
                foreach (KeyValuePair<string, byte[]> binary in binaries)
                {
                    form.Add(new ByteArrayContent(binary.Value), binary.Key, binary.Key);
                }
                message.Content = form;
            }
            else if (fields.Count > 0)
            {
                message.Content = new FormUrlEncodedContent(fields);
            }
            return message;
        }

        // A streamed success hands out each fragment in its own callback; anything else is read whole
        // into Data.
        async Task ReadBody(HttpResponseMessage reply, HTTPResponse response, CancellationToken token)
        {
            bool streaming = UseStreaming && response.IsSuccess;
            long length = reply.Content.Headers.ContentLength ?? -1;
            long downloaded = 0;
            MemoryStream whole = new MemoryStream();
            Stream body = await reply.Content.ReadAsStreamAsync(token);
            byte[] buffer = new byte[streaming ? StreamFragmentSize : 8 * 1024];
            while (true)
            {
                int filled = 0;
                int n;
                while (filled < buffer.Length && (n = await body.ReadAsync(buffer, filled, buffer.Length - filled, token)) > 0)
                {
                    filled += n;
                }
                if (filled == 0)
                {
                    break;
                }
                downloaded += filled;
                long done = downloaded;
                if (streaming)
                {
                    byte[] fragment = new byte[filled];
                    Array.Copy(buffer, fragment, filled);
                    EngineLoop.Post(() => Deliver(HTTPRequestStates.Processing, response, new List<byte[]> { fragment }));
                }
                else
                {
                    whole.Write(buffer, 0, filled);
                }
                if (OnProgress != null)
                {
                    EngineLoop.Post(() =>
                    {
                        if (State != HTTPRequestStates.Aborted)
                        {
                            OnProgress(this, done, length);
                        }
                    });
                }
            }
            if (!streaming)
            {
                response.Data = whole.ToArray();
            }
        }

        // Runs on the main loop. A Processing step without fragments only moves the state.
        void Deliver(HTTPRequestStates state, HTTPResponse response, List<byte[]> fragments)
        {
            if (State == HTTPRequestStates.Aborted && state != HTTPRequestStates.Aborted)
            {
                return;
            }
            State = state;
            if (state == HTTPRequestStates.Processing && fragments == null)
            {
                return;
            }
            if (response != null)
            {
                response.fragments = fragments;
            }
            if (callback != null)
            {
                callback(this, response);
            }
        }

        static bool IsConnectTimeout(Exception e)
        {
            for (; e != null; e = e.InnerException)
            {
                SocketException socket = e as SocketException;
                if (e is TimeoutException || (socket != null && socket.SocketErrorCode == SocketError.TimedOut))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
