// Stands in for the PlayFab SDK's shared part (settings, errors, result bases, JsonWrapper, PlayFabHttp file calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PlayFab
{
    public class PlayFabSharedSettings
    {
        public string TitleId = "RALNEREX";
        public string catalogVersion;
    }

    public static class PlayFabSettings
    {
        /// <summary>
        /// This is a plain object here, so TitleId starts as the literal default above and nothing
        /// is loaded. In the SDK, PlayFabSharedSettings is a ScriptableObject read from Resources.
        /// </summary>
        static readonly PlayFabSharedSettings shared = new PlayFabSharedSettings();

        public static PlayFabSharedSettings GetSharedSettingsObject()
        {
            return shared;
        }

        public static string TitleId
        {
            get { return shared.TitleId; }
            set { shared.TitleId = value; }
        }
    }

    public enum PlayFabErrorCode
    {
        Unknown = 1,
        Success = 0,
        UnknownError = 500,
        InvalidParams = 1000,
        AccountNotFound = 1001,
        LinkedAccountAlreadyClaimed = 1012,
        InvalidReceipt = 1034,
        ReceiptAlreadyUsed = 1035,
        ReceiptCancelled = 1036,
        NameNotAvailable = 1058,
        NotAuthenticated = 1074,
        NotAuthorized = 1089,
        ServiceUnavailable = 1123,
        EntityFileOperationPending = 1339
    }

    public class PlayFabError
    {
        public string ApiEndpoint;
        public int HttpCode;
        public string HttpStatus;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;
        public object CustomData;

        public string GenerateErrorReport()
        {
            var sb = new StringBuilder();
            sb.Append(ApiEndpoint).Append(": ").Append(ErrorMessage);
            if (ErrorDetails != null)
                foreach (var pair in ErrorDetails)
                    foreach (var msg in pair.Value)
                        sb.Append("\n").Append(pair.Key).Append(": ").Append(msg);
            return sb.ToString();
        }
    }
}

namespace PlayFab.SharedModels
{
    public class PlayFabRequestCommon
    {
    }

    public class PlayFabResultCommon
    {
        public PlayFabRequestCommon Request;
        public object CustomData;
    }
}

namespace PlayFab.Json
{
    /// <summary>
    /// Public fields and properties both ways; enums written by name as the SDK's serializer does.
    /// </summary>
    public static class JsonWrapper
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() }
        };

        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}

namespace PlayFab.Internal
{
    /// <summary>
    /// The stand-in's file URLs are file:// URIs of a local folder, so these calls read and write that
    /// file, synchronously.
    /// </summary>
    public static class PlayFabHttp
    {
        /// <summary>
        /// Any URL that is not an absolute file URI is used unchanged as a local path. An http
        /// address is therefore opened as a file name instead of being requested over HTTP as the
        /// SDK does.
        /// </summary>
        static string LocalPath(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : url;
        }

        public static void SimpleGetCall(string fullUrl, Action<byte[]> successCallback, Action<string> errorCallback)
        {
            byte[] data;
            try { data = File.ReadAllBytes(LocalPath(fullUrl)); }
            catch (Exception e) { errorCallback?.Invoke(e.Message); return; }
            successCallback?.Invoke(data);
        }

        public static void SimplePutCall(string fullUrl, byte[] payload, Action successCallback, Action<string> errorCallback)
        {
            try { File.WriteAllBytes(LocalPath(fullUrl), payload ?? new byte[0]); }
            catch (Exception e) { errorCallback?.Invoke(e.Message); return; }
            successCallback?.Invoke();
        }
    }
}
