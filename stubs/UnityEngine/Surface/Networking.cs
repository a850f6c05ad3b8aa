// Stand-in for UnityEngine.Networking (UnityWebRequest and its handlers, real HTTP through HttpClient and file:// reads), the legacy WWW/WWWForm, and the UNet message types SGUNet's handlers take.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public bool isDone { get; internal set; }
        public byte[] data { get { return GetData(); } }
        public string text { get { byte[] d = GetData(); return d == null ? null : Encoding.UTF8.GetString(d); } }
        protected virtual byte[] GetData() { return m_Data; }
        /// <summary>Receives the whole body (on a worker thread).</summary>
        internal virtual void Receive(byte[] body) { m_Data = body; }
        /// <summary>Runs on the main thread when the request ends.</summary>
        internal virtual void Finish() { isDone = true; }
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) { return www.downloadHandler == null ? null : www.downloadHandler.text; }
    }

    /// <summary>Writes the body to a file; the body is not kept in memory.</summary>
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string m_Path;
        public bool removeFileOnAbort { get; set; }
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
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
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
        public string contentType { get; set; }
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        protected internal override void Tick()
        {
            if (webRequest.Poll()) Complete();
            else progress = 0.5f;
        }
    }

    /// <summary>Sends the request on a worker with HttpClient (file:// URLs are read from disk); the result is taken in on the main thread.</summary>
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbHEAD = "HEAD", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbCREATE = "CREATE", kHttpVerbDELETE = "DELETE";
        static readonly HttpClient s_Client = new HttpClient();

        readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>();
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        Task<(long code, byte[] body, Dictionary<string, string> headers, string error, bool network)> m_Task;
        UnityWebRequestAsyncOperation m_Op;
        bool m_Done;

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool chunkedTransfer { get; set; }
        public int timeout { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return Poll(); } }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public ulong downloadedBytes { get; private set; }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }
        public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }
        public static UnityWebRequest Post(string uri, string postData)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? ""))) { contentType = "application/x-www-form-urlencoded" });
        }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
            foreach (var h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            return r;
        }

        public void SetRequestHeader(string name, string value) { m_RequestHeaders[name] = value; }
        public string GetRequestHeader(string name) { return m_RequestHeaders.TryGetValue(name, out string v) ? v : null; }
        public string GetResponseHeader(string name)
        {
            foreach (var kv in m_ResponseHeaders) if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            return null;
        }
        public Dictionary<string, string> GetResponseHeaders() { return m_ResponseHeaders; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Op != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_Task = Task.Run(() => Run());
            m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
            return m_Op;
        }
        [Obsolete] public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        async Task<(long, byte[], Dictionary<string, string>, string, bool)> Run()
        {
            var headers = new Dictionary<string, string>();
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    if (!File.Exists(uri.LocalPath)) return (0L, null, headers, "Cannot connect to destination host", true);
                    byte[] fileBody = File.ReadAllBytes(uri.LocalPath);
                    downloadHandler?.Receive(fileBody);
                    return (200L, fileBody, headers, null, false);
                }
                using (var req = new HttpRequestMessage(new HttpMethod(method), uri))
                {
                    if (uploadHandler != null && uploadHandler.data != null)
                    {
                        req.Content = new ByteArrayContent(uploadHandler.data);
                        string ct = GetRequestHeader("Content-Type") ?? uploadHandler.contentType;
                        if (ct != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
                    }
                    foreach (var h in m_RequestHeaders)
                        if (!h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && !req.Headers.TryAddWithoutValidation(h.Key, h.Value))
                            req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using (var cts = new System.Threading.CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : System.Threading.Timeout.InfiniteTimeSpan))
                    using (HttpResponseMessage res = await s_Client.SendAsync(req, cts.Token).ConfigureAwait(false))
                    {
                        foreach (var h in res.Headers.Concat(res.Content.Headers)) headers[h.Key] = string.Join(", ", h.Value);
                        byte[] body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        long code = (long)res.StatusCode;
                        if (downloadHandler != null) downloadHandler.Receive(body);
                        string err = code >= 400 ? "HTTP/1.1 " + code + " " + res.ReasonPhrase : null;
                        return (code, body, headers, err, false);
                    }
                }
            }
            catch (TaskCanceledException) { return (0L, null, headers, "Request timeout", true); }
            catch (Exception e) { return (0L, null, headers, e.InnerException?.Message ?? e.Message, true); }
        }

        /// <summary>Main thread: true once the worker is done and the result is taken in.</summary>
        internal bool Poll()
        {
            if (m_Done) return true;
            if (m_Task == null || !m_Task.IsCompleted) return false;
            var r = m_Task.Result;
            responseCode = r.code; error = r.error; isNetworkError = r.network; m_ResponseHeaders = r.headers;
            downloadedBytes = (ulong)(r.body?.Length ?? 0);
            downloadHandler?.Finish();
            m_Done = true;
            return true;
        }

        public void Abort() { }
        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null); }
        public static UnityWebRequest GetTexture(string uri, bool nonReadable) { return GetTexture(uri); }
    }

    // ---- the legacy UNet messages SGUNet's handlers are written against ----
    public abstract class MessageBase
    {
        public virtual void Deserialize(NetworkReader reader) { }
        public virtual void Serialize(NetworkWriter writer) { }
    }

    public class NetworkWriter
    {
        readonly BinaryWriter m_Writer;
        readonly MemoryStream m_Stream = new MemoryStream();
        public NetworkWriter() { m_Writer = new BinaryWriter(m_Stream, Encoding.UTF8); }
        public void Write(int value) { m_Writer.Write(value); }
        public void Write(string value) { m_Writer.Write(value ?? ""); }
        public byte[] ToArray() { m_Writer.Flush(); return m_Stream.ToArray(); }
    }

    public class NetworkReader
    {
        readonly BinaryReader m_Reader;
        public NetworkReader(byte[] buffer) { m_Reader = new BinaryReader(new MemoryStream(buffer ?? new byte[0]), Encoding.UTF8); }
        public int ReadInt32() { return m_Reader.ReadInt32(); }
        public string ReadString() { return m_Reader.ReadString(); }
    }

    public class NetworkMessage
    {
        public short msgType;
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
        public StringMessage() { }
        public StringMessage(string v) { value = v; }
        public override void Deserialize(NetworkReader reader) { value = reader.ReadString(); }
        public override void Serialize(NetworkWriter writer) { writer.Write(value); }
    }

    public class IntegerMessage : MessageBase
    {
        public int value;
        public IntegerMessage() { }
        public IntegerMessage(int v) { value = v; }
        public override void Deserialize(NetworkReader reader) { value = reader.ReadInt32(); }
        public override void Serialize(NetworkWriter writer) { writer.Write(value); }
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
        public WWW(string url) { m_Request = UnityWebRequest.Get(url); m_Request.SendWebRequest(); }
        public WWW(string url, WWWForm form) { m_Request = UnityWebRequest.Post(url, form); m_Request.SendWebRequest(); }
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
        public byte[] bytes { get { return isDone && m_Request.downloadHandler != null ? m_Request.downloadHandler.data : new byte[0]; } }
        public string url { get { return m_Request.url; } }
        public Dictionary<string, string> responseHeaders { get { return m_Request.GetResponseHeaders(); } }
        public void Dispose() { m_Request.Dispose(); }
    }
}
