// Stand-in for Unity's UnityEngine.WWW and WWWForm: real HTTP through one shared HttpClient (GET, or POST of the url-encoded form); file:// URLs read the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = true }) { Timeout = TimeSpan.FromSeconds(30) };
        static readonly object s_Lock = new object();
        /// <summary>
        /// Unity's WWW has no tracking of in-flight requests or of the last start time; these
        /// internal members exist only here, and ResetTracking cancels every request still tracked.
        /// </summary>
        static readonly HashSet<WWW> s_InFlight = new HashSet<WWW>();
        internal static float s_LastStartTime = float.NegativeInfinity;

        readonly string m_Url;
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Texture2D m_Texture;

        public WWW(string url)
        {
            m_Url = url;
            Begin(null, null);
        }

        public WWW(string url, WWWForm form)
        {
            m_Url = url;
            Begin(form == null ? new byte[0] : form.data, form == null ? null : form.headers);
        }

        internal static int InFlightCount
        {
            get
            {
                lock (s_Lock)
                    return s_InFlight.Count;
            }
        }

        internal static void ResetTracking()
        {
            lock (s_Lock)
            {
                foreach (WWW w in s_InFlight)
                    w.m_Cancel.Cancel();
                s_InFlight.Clear();
            }
            s_LastStartTime = float.NegativeInfinity;
        }

        void Begin(byte[] postData, Dictionary<string, string> headers)
        {
            lock (s_Lock)
                s_InFlight.Add(this);
            s_LastStartTime = Time.realtimeSinceStartup;
            Task.Run(() => Run(postData, headers));
        }

        async Task Run(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = new Uri(m_Url);
                if (uri.IsFile)
                {
                    m_Bytes = await File.ReadAllBytesAsync(uri.LocalPath, m_Cancel.Token);
                }
                else
                {
                    using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri))
                    {
                        if (postData != null)
                        {
                            ByteArrayContent content = new ByteArrayContent(postData);
                            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                            request.Content = content;
                        }
                        if (headers != null)
                        {
                            foreach (KeyValuePair<string, string> h in headers)
                            {
                                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (request.Content != null)
                                        request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                                }
                                else
                                {
                                    request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                                }
                            }
                        }
                        using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token))
                        {
                            m_Bytes = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token);
                            if (!response.IsSuccessStatusCode)
                                m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Exception inner = e;
                while (inner.InnerException != null)
                    inner = inner.InnerException;
                m_Error = inner.Message;
            }
            finally
            {
                m_Done = true;
                lock (s_Lock)
                    s_InFlight.Remove(this);
            }
        }

        public bool isDone
        {
            get { return m_Done; }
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
                if (!m_Done || m_Bytes.Length == 0)
                    return string.Empty;
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(8, 8);
                    LoadImageIntoTexture(m_Texture);
                }
                return m_Texture;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (tex == null)
                return;
            if (m_Done)
                tex.LoadImage(m_Bytes);
            tex.name = m_Url;
        }

        public void Dispose()
        {
            if (!m_Done)
            {
                m_Cancel.Cancel();
                lock (s_Lock)
                    s_InFlight.Remove(this);
            }
        }
    }

    public sealed partial class WWWForm
    {
        /// <summary>
        /// Only string fields can be added here, so data is always URL-encoded; Unity's WWWForm
        /// also takes binary fields and then sends multipart/form-data with a matching Content-Type
        /// header.
        /// </summary>
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();

        public WWWForm()
        {
            m_Headers["Content-Type"] = "application/x-www-form-urlencoded";
        }

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName ?? string.Empty, value ?? string.Empty));
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string>(m_Headers); }
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0)
                        sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
