// Stand-in for UnityEngine.WWW (engine web request). A real HTTP GET through HttpClient, started
// in the constructor; a file:// URL reads the file. When the environment variable GAME_HTTP_PROXY
// is set (e.g. http://127.0.0.1:8080) every request goes through that proxy. So that runs are
// repeatable, the request is never done in the frame that made it, and from the next frame on
// isDone waits for the answer (at most the timeout) instead of depending on the wall clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : YieldInstruction
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);
        private static HttpClient s_Client;
        private static string s_ClientProxy;

        private readonly string m_Url;
        private readonly int m_StartFrame;
        private readonly Task m_Task;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private MovieTexture m_Movie;

        public WWW(string url)
        {
            m_Url = url;
            m_StartFrame = EngineHost.s_FrameCount;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                m_Task = Task.Run(() => ReadFile(Uri.UnescapeDataString(url.Substring("file://".Length))));
            else
                m_Task = GetAsync(url);
        }

        public bool isDone
        {
            get
            {
                if (EngineHost.s_FrameCount == m_StartFrame) return false;
                // Unlike Unity, where isDone never blocks, from the frame after creation this
                // waits up to 15 seconds for the task, then reports done either way and sets an
                // error on timeout.
                if (!m_Task.IsCompleted && !m_Task.Wait(Timeout) && m_Error == null) m_Error = "Request timeout";
                return true;
            }
        }

        internal override bool KeepWaiting { get { return !isDone; } }

        /// <summary>null when the request succeeded.</summary>
        public string error { get { return isDone ? m_Error : null; } }

        public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }

        public string text
        {
            get
            {
                if (!isDone) return "";
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        /// <summary>Header names in upper case, as the engine gives them; "STATUS" holds the status line.</summary>
        public Dictionary<string, string> responseHeaders
        {
            get { return isDone ? m_Headers : new Dictionary<string, string>(); }
        }

        public MovieTexture movie
        {
            get
            {
                // Unlike Unity, which builds the movie from the downloaded data, this gives an
                // empty MovieTexture named after the URL's file name.
                if (m_Movie == null)
                {
                    m_Movie = new MovieTexture();
                    m_Movie.name = Path.GetFileNameWithoutExtension(m_Url);
                }
                return m_Movie;
            }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        private void ReadFile(string path)
        {
            try { m_Bytes = File.ReadAllBytes(path); }
            catch (Exception e) { m_Error = "Couldn't open file " + path + ": " + e.Message; }
        }

        private async Task GetAsync(string url)
        {
            try
            {
                using (HttpResponseMessage response = await Client().GetAsync(url).ConfigureAwait(false))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
                        m_Headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
                        m_Headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    int code = (int)response.StatusCode;
                    m_Headers["STATUS"] = string.Format("HTTP/{0} {1} {2}", response.Version, code, response.ReasonPhrase);
                    if (code >= 400) m_Error = code + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Bytes = new byte[0];
                m_Headers.Clear();
                m_Error = e.Message;
            }
        }

        private static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("GAME_HTTP_PROXY");
            if (string.IsNullOrEmpty(proxy)) proxy = null;
            lock (typeof(WWW))
            {
                if (s_Client == null || s_ClientProxy != proxy)
                {
                    HttpClientHandler handler = new HttpClientHandler();
                    if (proxy != null)
                    {
                        handler.Proxy = new WebProxy(proxy);
                        handler.UseProxy = true;
                    }
                    s_Client = new HttpClient(handler) { Timeout = Timeout };
                    s_ClientProxy = proxy;
                }
                return s_Client;
            }
        }
    }
}
