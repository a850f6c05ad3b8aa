// Stands in for the PlayFab SDK's PlayFabEntityAPI (Entity Files): files are kept under PlayFabStandIn.Folder/Files.
using System;
using System.Collections.Generic;
using PlayFab.EntityModels;

namespace PlayFab
{
    /// <summary>
    /// Upload and download URLs are file:// URIs, for PlayFab.Internal.PlayFabHttp. Callbacks run synchronously.
    /// </summary>
    public static class PlayFabEntityAPI
    {
        /// <summary>
        /// As in the client stub, extraHeaders is dropped here and in every call below, while the
        /// SDK sends those headers with its request.
        /// </summary>
        public static void InitiateFileUploads(InitiateFileUploadsRequest request, Action<InitiateFileUploadsResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/File/InitiateFileUploads", request, () =>
            {
                var p = PlayFabStandIn.FileOwner(request.Entity);
                return new InitiateFileUploadsResponse { Entity = request.Entity, ProfileVersion = p.FilesVersion, UploadDetails = PlayFabStandIn.InitiateUploads(p, request.FileNames) };
            }, resultCallback, errorCallback, customData);
        }

        public static void FinalizeFileUploads(FinalizeFileUploadsRequest request, Action<FinalizeFileUploadsResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/File/FinalizeFileUploads", request, () =>
            {
                var p = PlayFabStandIn.FileOwner(request.Entity);
                PlayFabStandIn.FinalizeUploads(p, request.FileNames);
                return new FinalizeFileUploadsResponse { Entity = request.Entity, ProfileVersion = p.FilesVersion, Metadata = PlayFabStandIn.Files(p) };
            }, resultCallback, errorCallback, customData);
        }

        public static void AbortFileUploads(AbortFileUploadsRequest request, Action<AbortFileUploadsResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/File/AbortFileUploads", request, () =>
            {
                var p = PlayFabStandIn.FileOwner(request.Entity);
                PlayFabStandIn.AbortUploads(p, request.FileNames);
                return new AbortFileUploadsResponse { Entity = request.Entity, ProfileVersion = p.FilesVersion };
            }, resultCallback, errorCallback, customData);
        }

        public static void GetFiles(GetFilesRequest request, Action<GetFilesResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/File/GetFiles", request, () =>
            {
                var p = PlayFabStandIn.FileOwner(request.Entity);
                return new GetFilesResponse { Entity = request.Entity, ProfileVersion = p.FilesVersion, Metadata = PlayFabStandIn.Files(p) };
            }, resultCallback, errorCallback, customData);
        }

        public static void DeleteFiles(DeleteFilesRequest request, Action<DeleteFilesResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/File/DeleteFiles", request, () =>
            {
                var p = PlayFabStandIn.FileOwner(request.Entity);
                PlayFabStandIn.DeleteFiles(p, request.FileNames);
                return new DeleteFilesResponse { Entity = request.Entity, ProfileVersion = p.FilesVersion };
            }, resultCallback, errorCallback, customData);
        }
    }
}
