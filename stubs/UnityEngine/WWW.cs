// Stand-in for UnityEngine.WWW: an HttpClient request (honours http_proxy) completed on the frame thread via Host.End.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_Client = new HttpClient();
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        byte[] m_Bytes = new byte[0];
        bool m_Done;

        public string url { get; private set; }
        public bool isDone { get { return m_Done; } }
        // Set on a failure, or to the status ("404 Not Found") on a non-2xx reply, whose body stays in text.
        public string error { get; private set; }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true).ReadToEnd(); } }
        /// <summary>
        /// A new empty clip named after the URL on every read in this stub, unlike Unity, which
        /// decodes the downloaded audio.
        /// </summary>
        public AudioClip audioClip { get { return new AudioClip { name = url ?? "" }; } }
        public override bool keepWaiting { get { return !m_Done; } }

        public WWW(string url) : this(url, null) { }
        // A form is posted url-encoded.
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Uri uri;
            if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri)) { error = "malformed URL"; m_Done = true; return; }
            HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
            if (form != null)
            {
                req.Content = new ByteArrayContent(form.data);
                req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            Host.Begin();
            Task.Run(() => Send(req));
        }

        async Task Send(HttpRequestMessage req)
        {
            byte[] body = new byte[0];
            string err = null;
            try
            {
                using (HttpResponseMessage resp = await s_Client.SendAsync(req, m_Cancel.Token))
                {
                    body = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { err = e.Message; }
            finally { req.Dispose(); }
            Host.End(() => { if (!m_Cancel.IsCancellationRequested) { m_Bytes = body; error = err; m_Done = true; } });
        }

        public void Dispose() { m_Cancel.Cancel(); }
    }
}
