// Stands in for the PlayFab SDK's PlayFab.EntityModels (entity key and the Entity Files requests/results).
using System;
using System.Collections.Generic;
using PlayFab.SharedModels;

namespace PlayFab.EntityModels
{
    public enum EntityTypes { title, master_player_account, title_player_account, character, group, service }

    public class EntityKey
    {
        public string Id;
        public EntityTypes? Type;
    }

    public class GetFileMetadata
    {
        public string Checksum;
        public string DownloadUrl;
        public string FileName;
        public DateTime LastModified;
        public int Size;
    }

    public class InitiateFileUploadMetadata
    {
        public string FileName;
        public string UploadUrl;
    }

    public class InitiateFileUploadsRequest : PlayFabRequestCommon
    {
        public EntityKey Entity;
        public List<string> FileNames;
    }

    public class InitiateFileUploadsResponse : PlayFabResultCommon
    {
        public EntityKey Entity;
        public int ProfileVersion;
        public List<InitiateFileUploadMetadata> UploadDetails;
    }

    public class FinalizeFileUploadsRequest : PlayFabRequestCommon
    {
        public EntityKey Entity;
        public List<string> FileNames;
    }

    public class FinalizeFileUploadsResponse : PlayFabResultCommon
    {
        public EntityKey Entity;
        public Dictionary<string, GetFileMetadata> Metadata;
        public int ProfileVersion;
    }

    public class AbortFileUploadsRequest : PlayFabRequestCommon
    {
        public EntityKey Entity;
        public List<string> FileNames;
    }

    public class AbortFileUploadsResponse : PlayFabResultCommon
    {
        public EntityKey Entity;
        public int ProfileVersion;
    }

    public class GetFilesRequest : PlayFabRequestCommon
    {
        public EntityKey Entity;
    }

    public class GetFilesResponse : PlayFabResultCommon
    {
        public EntityKey Entity;
        public Dictionary<string, GetFileMetadata> Metadata;
        public int ProfileVersion;
    }

    public class DeleteFilesRequest : PlayFabRequestCommon
    {
        public EntityKey Entity;
        public List<string> FileNames;
    }

    public class DeleteFilesResponse : PlayFabResultCommon
    {
        public EntityKey Entity;
        public int ProfileVersion;
    }
}
