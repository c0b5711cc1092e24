// Stand-in for UnityEngine.WWW, Ping and Caching: downloads run on the thread pool over HttpClient
// (file:// URLs read the file); ping uses the system's ICMP echo.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly string m_Url;
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url)
        {
            m_Url = url;
            Task.Run(Fetch);
        }

        /// <summary>
        /// The version is ignored and nothing is cached in this stub, unlike Unity, which keeps
        /// downloaded bundles in its cache by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        async Task Fetch()
        {
            try
            {
                if (m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    m_Bytes = File.ReadAllBytes(new Uri(m_Url).LocalPath);
                }
                else
                {
                    using (HttpResponseMessage response = await client.GetAsync(m_Url))
                    {
                        m_Bytes = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            m_Done = true;
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public float progress
        {
            // Progress is only 0 or 1 here, unlike Unity, which reports fractions while the
            // download runs.
            get { return m_Done ? 1f : 0f; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public string data
        {
            get { return text; }
        }

        // A downloaded bundle is a blank one: its assets are blank placeholders of the type asked for.
        public AssetBundle assetBundle
        {
            get { return m_Done && m_Error == null ? new AssetBundle() : null; }
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which aborts a running download.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class Ping
    {
        volatile bool m_Done;
        int m_Time = -1;

        public Ping(string address)
        {
            Task.Run(() => Send(address));
        }

        async Task Send(string address)
        {
            try
            {
                using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
                {
                    System.Net.NetworkInformation.PingReply reply = await ping.SendPingAsync(address, 2000);
                    if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                    {
                        m_Time = (int)reply.RoundtripTime;
                        m_Done = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public int time
        {
            get { return m_Time; }
        }

        public void DestroyPing()
        {
        }
    }

    public static class Caching
    {
        /// <summary>
        /// Deletes nothing yet reports success, unlike Unity, which clears cached bundles.
        /// </summary>
        public static bool CleanCache()
        {
            return true;
        }
    }
}
