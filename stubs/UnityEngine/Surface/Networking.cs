// Stand-in for UnityEngine.Networking (UnityWebRequest and its handlers, real HTTP through HttpClient and file:// reads), the legacy WWW/WWWForm, and the UNet message types SGUNet's handlers take.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public string text { get { byte[] d = GetData(); return d == null ? null : Encoding.UTF8.GetString(d); } }
        protected virtual byte[] GetData() { return m_Data; }
        /// <summary>Receives the whole body (on a worker thread).</summary>
        internal virtual void Receive(byte[] body) { m_Data = body; }
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    /// <summary>Writes the body to a file; the body is not kept in memory.</summary>
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string m_Path;
        public DownloadHandlerFile(string path) { m_Path = path; }
        internal override void Receive(byte[] body)
        {
            string dir = Path.GetDirectoryName(m_Path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllBytes(m_Path, body);
        }
        protected override byte[] GetData() { throw new NotSupportedException("Raw data access is not supported"); }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D m_Texture;
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null && m_Data != null) { m_Texture = new Texture2D(2, 2); m_Texture.LoadImage(m_Data); }
                return m_Texture;
            }
        }
        public static Texture2D GetContent(UnityWebRequest www)
        {
            var h = www.downloadHandler as DownloadHandlerTexture;
            if (h == null) throw new InvalidOperationException("The request has no DownloadHandlerTexture");
            return h.texture;
        }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest m_Request;
        protected internal override void Tick()
        {
            // While waiting, progress is always 0.5 in this stub, whereas Unity reports the real
            // transfer progress.
            if (m_Request.Poll()) Complete();
            else progress = 0.5f;
        }
    }

    /// <summary>Sends the request on a worker with HttpClient (file:// URLs are read from disk); the result is taken in on the main thread.</summary>
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";
        /// <summary>
        /// One shared HttpClient sends every request and keeps its default 100-second timeout,
        /// reported as a "Request timeout" network error. In Unity, a timeout of 0 means no limit.
        /// </summary>
        static readonly HttpClient s_Client = new HttpClient();

        readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>();
        Task<(long code, string error, bool network)> m_Task;
        UnityWebRequestAsyncOperation m_Op;
        bool m_Done;

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        /// <summary>
        /// This stub stores the flag but never reads it. In Unity the flag selects chunked transfer
        /// encoding.
        /// </summary>
        public bool chunkedTransfer { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return Poll(); } }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public void SetRequestHeader(string name, string value) { m_RequestHeaders[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Op != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_Task = Task.Run(() => Run());
            m_Op = new UnityWebRequestAsyncOperation { m_Request = this };
            return m_Op;
        }

        async Task<(long, string, bool)> Run()
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    if (!File.Exists(uri.LocalPath)) return (0L, "Cannot connect to destination host", true);
                    downloadHandler?.Receive(File.ReadAllBytes(uri.LocalPath));
                    return (200L, null, false);
                }
                using (var req = new HttpRequestMessage(new HttpMethod(method), uri))
                {
                    if (uploadHandler != null && uploadHandler.data != null) req.Content = new ByteArrayContent(uploadHandler.data);
                    foreach (var h in m_RequestHeaders)
                        if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using (HttpResponseMessage res = await s_Client.SendAsync(req).ConfigureAwait(false))
                    {
                        byte[] body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        long code = (long)res.StatusCode;
                        downloadHandler?.Receive(body);
                        return (code, code >= 400 ? "HTTP/1.1 " + code + " " + res.ReasonPhrase : null, false);
                    }
                }
            }
            catch (TaskCanceledException) { return (0L, "Request timeout", true); }
            catch (Exception e) { return (0L, e.InnerException?.Message ?? e.Message, true); }
        }

        /// <summary>Main thread: true once the worker is done and the result is taken in.</summary>
        internal bool Poll()
        {
            if (m_Done) return true;
            if (m_Task == null || !m_Task.IsCompleted) return false;
            var r = m_Task.Result;
            responseCode = r.code; error = r.error; isNetworkError = r.network;
            m_Done = true;
            return true;
        }

        public void Dispose()
        {
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null); }
    }

    // ---- the legacy UNet messages SGUNet's handlers are written against ----
    public abstract class MessageBase
    {
        public virtual void Deserialize(NetworkReader reader) { }
    }

    public class NetworkReader
    {
        readonly BinaryReader m_Reader;
        /// <summary>
        /// In this stub, ReadString uses BinaryReader's 7-bit-encoded length prefix, whereas UNet's
        /// NetworkReader reads a UInt16 byte count, so the same bytes do not decode the same way.
        /// </summary>
        public NetworkReader(byte[] buffer) { m_Reader = new BinaryReader(new MemoryStream(buffer ?? new byte[0]), Encoding.UTF8); }
        public int ReadInt32() { return m_Reader.ReadInt32(); }
        public string ReadString() { return m_Reader.ReadString(); }
    }

    public class NetworkMessage
    {
        public NetworkReader reader;
        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            var msg = new TMsg();
            msg.Deserialize(reader);
            return msg;
        }
    }
}

namespace UnityEngine.Networking.NetworkSystem
{
    public class StringMessage : MessageBase
    {
        public string value;
        public override void Deserialize(NetworkReader reader) { value = reader.ReadString(); }
    }

    public class IntegerMessage : MessageBase
    {
        public int value;
        public override void Deserialize(NetworkReader reader) { value = reader.ReadInt32(); }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    /// <summary>Form fields, url-encoded.</summary>
    public sealed class WWWForm
    {
        readonly List<string> m_Fields = new List<string>();
        public void AddField(string fieldName, string value) { m_Fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", m_Fields)); } }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
    }

    /// <summary>The legacy WWW, sent through UnityWebRequest; waiting on it in a coroutine lasts until it is done.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Request = new UnityWebRequest(url, postData == null ? UnityWebRequest.kHttpVerbGET : UnityWebRequest.kHttpVerbPOST, new DownloadHandlerBuffer(), postData == null ? null : new UploadHandlerRaw(postData));
            if (headers != null) foreach (var h in headers) m_Request.SetRequestHeader(h.Key, h.Value);
            m_Request.SendWebRequest();
        }
        public bool isDone { get { return m_Request.Poll(); } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return isDone ? m_Request.error : null; } }
        public string text { get { return isDone && m_Request.downloadHandler != null ? m_Request.downloadHandler.text : ""; } }
        public void Dispose() { m_Request.Dispose(); }
    }
}
