/*
 * Stores a player's battle replays as PlayFab entity files and fetches one back by battle log id.
 * To upload, UploadReplayAtResultDialog appends the newest replay to a local group file and names
 * the upload after the player and every replay id in the group. LoadAllFilesToUpload then lists
 * the remote files and deletes one when MaxFiles is reached, and UploadFile runs initiate, HTTP
 * PUT and finalize before deleting the older remote group. To download, callers set
 * battleLogIdToDownload, call LoadAllFiles and poll downloadStatus, memoryStream and verToRead.
 * GlobalFileLock is a counter raised and lowered around each step; UploadFile, LoadAllFiles and
 * LoadAllFilesToUpload log an error and return unless it is zero.
 */
using PlayFab;
using PlayFab.EntityModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

public class FilesReplayManager : MonoBehaviour
{
    /// <summary>
    /// This version is stamped on each replay added to the group, and it comes back through
    /// verToRead on download.
    /// </summary>
    private const int currVer = 1;
    private const int MaxFiles = 8;
    /// <summary>
    /// This is compared with the group file size in megabytes; a larger file is replaced by a group
    /// holding only the new replay.
    /// </summary>
    private const float maxSize = 2f; // 2mb
    public static FilesReplayManager filesReplay;
    public int GlobalFileLock;
    [HideInInspector]
    public string uploadFileName;
    [HideInInspector]
    public DownloadType downloadStatus = DownloadType.FileNotFound;
    [HideInInspector]
    public int battleLogIdToDownload;
    [HideInInspector]
    public string pathToDownload;
    [HideInInspector]
    public MemoryStream memoryStream;
    [HideInInspector]
    public int verToRead;
    /// <summary>
    /// Keys are remote metadata keys, and the values are only ever null here; the dictionary is
    /// cleared on each listing.
    /// </summary>
    private readonly Dictionary<string, string> _entityFileJson = new Dictionary<string, string>();

    /// <summary>
    /// This is the listing taken just before an upload; OnUploadSuccess searches it for the older
    /// group file to delete.
    /// </summary>
    private GetFilesResponse allFiles;
    public enum DownloadType
    {
        None,
        FileNotFound,
        DownloadFailed,
        Downloaded
    }

    private void Awake()
    {
        if (filesReplay == null)
            filesReplay = this;
        else if (filesReplay != this)
            Destroy(gameObject);
    }

    #region Upload
    public void UploadFile()
    {
        if (GlobalFileLock != 0)
        {
            Debug.LogError("This example overly restricts file operations for safety. Careful consideration must be made when doing multiple file operations in parallel to avoid conflict.");
            return;
        }
        // The counter stays raised from here until OnUploadSuccess or a failure handler lowers it.
        // The nested +1/-1 pairs around each later call net to zero.
        GlobalFileLock += 1;

        var request = new InitiateFileUploadsRequest
        {
            Entity = new EntityKey
            {
                Id = GameAuthenUI.entityId,
                Type = EntityTypes.title_player_account
            },
            FileNames = new List<string> { uploadFileName }
        };
        // The request uses uploadFileName, so that field must already hold the group name.
        PlayFabEntityAPI.InitiateFileUploads(request, OnInitFileUpload, OnInitFailed);
    }

    public void UploadReplayAtResultDialog(int logId)
    {

        #region Load Binary From File
        string pathReplayGroup = Application.persistentDataPath + "/ReplayFiles/" + "ReplayGroup.replay";
        string pathReplayData = Application.persistentDataPath + "/ReplayFiles/" + "ReplayData.replay";
        // ReplayData.replay holds the newest single replay, and its bytes become the new entry in
        // the group.
        byte[] cloudReplayFile = FileUtils.LoadBinaryFromFile(pathReplayData);

        FilesUpload _filesUploaded = new FilesUpload();
        long lengthS = 0;
        float sizeMB = 0;
        if (FileUtils.Exists(pathReplayGroup))
        {
            FileInfo f = new FileInfo(pathReplayGroup);
            lengthS = f.Length;
            // 1048576 is the number of bytes in a MiB; for example, a 3,145,728-byte file gives
            // 3.0, which is over maxSize.
            sizeMB = lengthS / 1048576.0f;
        }
        else
        {
            sizeMB = 0;
        }
        // When the group file is missing or oversized, a fresh group holding only this replay
        // overwrites it; otherwise the replay is appended to the stored group.
        if ((!FileUtils.Exists(pathReplayGroup) || sizeMB > maxSize))
        {
            _filesUploaded.AddNewReplayTemp(logId, cloudReplayFile, currVer);
            FileUtils.WriteObjectToFile(pathReplayGroup, _filesUploaded);
        }
        else
        {
            _filesUploaded = FileUtils.LoadObjectFromFile<FilesUpload>(pathReplayGroup);
            _filesUploaded.AddNewReplayTemp(logId, cloudReplayFile, currVer);
            FileUtils.WriteObjectToFile(pathReplayGroup, _filesUploaded);
        }

        #endregion
        // For player id ABC and replay ids 5 and 9, the name becomes ReplayGroupABC_5_9;
        // OnGetFileMeta relies on this _id pattern.
        uploadFileName = "ReplayGroup" + SGPlayersManager.PlayerMe.PlayFabId;
        for (int i = 0; i < _filesUploaded.fileReplays.Count; i++)
        {
            uploadFileName = uploadFileName + "_" + _filesUploaded.fileReplays[i].id;
        }
        // The upload goes through the listing first so the remote file count can be checked before
        // anything is sent.
        LoadAllFilesToUpload();
    }


    private void OnInitFileUpload(InitiateFileUploadsResponse response)
    {
        // The whole local group file is uploaded, not the single replay.
        string path = Application.persistentDataPath + "/ReplayFiles/ReplayGroup.replay";
        byte[] cloudReplayFile = FileUtils.LoadBinaryFromFile(path);

        GlobalFileLock += 1;
        // A successful PUT continues to FinalizeUpload; on failure, the lambda lowers the counter
        // that UploadFile raised.
        PlayFab.Internal.PlayFabHttp.SimplePutCall(response.UploadDetails[0].UploadUrl, cloudReplayFile, FinalizeUpload, (string error) => { Debug.Log(error); GlobalFileLock -= 1; });
        GlobalFileLock -= 1;

    }

    private void OnInitFailed(PlayFabError error)
    {
        // A pending operation is aborted and the upload retried. The retry passes UploadFile's
        // zero check only because the abort callback lowers the counter first.
        if (error.Error == PlayFabErrorCode.EntityFileOperationPending)
        {
            GlobalFileLock += 1;
            var request = new AbortFileUploadsRequest
            {
                Entity = new EntityKey
                {
                    Id = GameAuthenUI.entityId,
                    Type = EntityTypes.title_player_account
                },
                FileNames = new List<string> { uploadFileName }
            };
            PlayFabEntityAPI.AbortFileUploads(request, (AbortFileUploadsResponse result) => {
                GlobalFileLock -= 1;
                UploadFile();

            }, OnSharedFailure);
            GlobalFileLock -= 1;
        }
        else
        {
            // OnSharedFailure lowers the counter once, undoing UploadFile's increment.
            OnSharedFailure(error);
        }
    }


    private void FinalizeUpload()
    {
        GlobalFileLock += 1;
        var request = new FinalizeFileUploadsRequest
        {
            Entity = new EntityKey
            {
                Id = GameAuthenUI.entityId,
                Type = EntityTypes.title_player_account
            },
            FileNames = new List<string> { uploadFileName }
        };
        PlayFabEntityAPI.FinalizeFileUploads(request, OnUploadSuccess, OnSharedFailure);
        GlobalFileLock -= 1;
    }

    private void OnUploadSuccess(FinalizeFileUploadsResponse result)
    {
        Debug.Log("File upload success: " + uploadFileName);
        GlobalFileLock -= 1;

        // The first listed file whose name is contained in the new name is removed locally and
        // remotely; for example, ReplayGroupABC_5 is contained in ReplayGroupABC_5_9. Because of
        // the break, at most one file is deleted.
        foreach (var eachFile in allFiles.Metadata)
        {
            if (uploadFileName.Contains(eachFile.Value.FileName))
            {
                // Removing the local copy keeps DownloadFileCoroutine from serving the old group
                // from disk.
                string path = Application.persistentDataPath + "/ReplayFiles/" + eachFile.Value.FileName;
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                GlobalFileLock += 1;
                var deleteRequest = new DeleteFilesRequest
                {
                    Entity = new EntityKey
                    {
                        Id = GameAuthenUI.entityId,
                        Type = EntityTypes.title_player_account
                    },
                    FileNames = new List<string> { eachFile.Value.FileName }
                };

                PlayFabEntityAPI.DeleteFiles(deleteRequest, OnDeleteOldFileSuccess, OnSharedFailure);
                break;
            }
        }

    }

    private void OnDeleteOldFileSuccess(DeleteFilesResponse result)
    {
        GlobalFileLock -= 1;
    }

    #endregion

    /// <summary>
    /// Every PlayFab call here shares this handler, which logs the report and lowers the counter by
    /// one.
    /// </summary>
    void OnSharedFailure(PlayFabError error)
    {
        Debug.LogError(error.GenerateErrorReport());
        GlobalFileLock -= 1;
    }

    #region Download
    /// <summary>
    /// Starts a download for each file whose name holds "_&lt;battleLogIdToDownload&gt;" as a whole
    /// id; if none matches, status becomes FileNotFound. Despite its name, failedToFindFile is true
    /// when a file was found.
    /// </summary>
    void OnGetFileMeta(GetFilesResponse result)
    {
        var failedToFindFile = false;
        Debug.Log("Loading " + result.Metadata.Count + " files");
        _entityFileJson.Clear();
        // With id 9, ReplayGroupABC_5_9 becomes ReplayGroupABC_5_9_, which contains _9_, while id
        // 59 finds no _59_.
        foreach (KeyValuePair<string, GetFileMetadata> kvp in result.Metadata)
        {
            //check file name contains id of the battle log
            if ((kvp.Value.FileName + "_").Contains(string.Format("_{0}_", battleLogIdToDownload)))
            {
                _entityFileJson.Add(kvp.Key, null);
                failedToFindFile = true;
                // Several files can match, and each starts its own coroutine; they share
                // pathToDownload, memoryStream, verToRead and downloadStatus, so the last one to
                // finish sets them.
                DownloadFile(kvp.Value.DownloadUrl, kvp.Value.FileName);
            }
        }

        if (!failedToFindFile)
        {
            downloadStatus = DownloadType.FileNotFound;
        }
        // This lowers LoadAllFiles' increment; each download coroutine raises and lowers its own.
        GlobalFileLock -= 1;
    }

    /// <summary>
    /// The raw bytes are fetched over PlayFab HTTP, and OnDownloadSuccess writes them to
    /// ReplayData.replay; the error callback only logs.
    /// </summary>
    void GetActualFile(GetFileMetadata fileData)
    {
        GlobalFileLock += 1;
        PlayFab.Internal.PlayFabHttp.SimpleGetCall(fileData.DownloadUrl, OnDownloadSuccess, (string error) => { Debug.Log(error); });
    }


    IEnumerator DownloadFileCoroutine(string downloadUrl, string fileName)
    {
        GlobalFileLock += 1;

        UnityWebRequest uwr = new UnityWebRequest(downloadUrl, UnityWebRequest.kHttpVerbGET);

        string localPath = Application.persistentDataPath + "/ReplayFiles/" + fileName;
        pathToDownload = localPath;

        // A local copy is read instead of downloading. The status becomes Downloaded whether or
        // not an entry with the id exists, and memoryStream and verToRead change only on a match.
        if (File.Exists(pathToDownload))
        {
            FilesUpload data = FileUtils.LoadObjectFromFile<FilesUpload>(pathToDownload);
            for (int i = 0; i < data.fileReplays.Count; i++)
            {
                if (data.fileReplays[i].id == battleLogIdToDownload)
                {
                    memoryStream = new MemoryStream();
                    // Write leaves the stream position at the end, so a reader must seek to 0
                    // before reading.
                    memoryStream.Write(data.fileReplays[i].data, 0, data.fileReplays[i].data.Length);
                    verToRead = data.fileReplays[i].ver;
                }
            }
            downloadStatus = DownloadType.Downloaded;
            GlobalFileLock -= 1;
            Debug.Log(string.Format("File Exists: {0}", pathToDownload));
            yield break;
        }

        // DownloadHandlerFile writes the body to localPath, which the File.Exists check above
        // finds on later calls.
        uwr.downloadHandler = new DownloadHandlerFile(localPath);

        yield return uwr.SendWebRequest();

        if (uwr.isNetworkError || uwr.isHttpError)
        {
            downloadStatus = DownloadType.DownloadFailed;
            GlobalFileLock -= 1;
            Debug.LogError(uwr.error);
            uwr.downloadHandler.Dispose();
            // The partial file is deleted so the cache check does not load it on a later request.
            if (File.Exists(localPath))
                File.Delete(localPath);
        }
        else
        {
            // This is the same extraction as in the cached branch, run on the freshly written
            // file.
            FilesUpload data = FileUtils.LoadObjectFromFile<FilesUpload>(localPath);
            for (int i = 0; i < data.fileReplays.Count; i++)
            {
                if (data.fileReplays[i].id == battleLogIdToDownload)
                {
                    memoryStream = new MemoryStream();
                    memoryStream.Write(data.fileReplays[i].data, 0, data.fileReplays[i].data.Length);
                    verToRead = data.fileReplays[i].ver;
                }
            }

            downloadStatus = DownloadType.Downloaded;
            GlobalFileLock -= 1;
            Debug.Log("File successfully downloaded and saved to " + localPath);
        }
    }

    /// <summary>
    /// Unlike the listing methods, this does not check GlobalFileLock.
    /// </summary>
    public void DownloadFile(string downloadUrl, string fileName)
    {
        StartCoroutine(DownloadFileCoroutine(downloadUrl, fileName));
    }

    void OnDownloadSuccess(byte[] result)
    {

        // This is the same path that UploadReplayAtResultDialog reads as the newest replay.
        string path = Application.persistentDataPath + "/ReplayFiles/" + "ReplayData.replay";
        FileUtils.WriteBinaryToFile(path, result);

        GlobalFileLock -= 1;
        Debug.Log("Download sucess");
    }

    #endregion
    #region Get Files

    public void LoadAllFiles()
    {
        if (GlobalFileLock != 0)
        {
            Debug.LogError("This example overly restricts file operations for safety. Careful consideration must be made when doing multiple file operations in parallel to avoid conflict.");
            return;
        }

        // Resetting to None lets a poller tell this request's outcome from the previous one.
        downloadStatus = DownloadType.None;
        GlobalFileLock += 1;
        var request = new GetFilesRequest
        {
            Entity = new EntityKey
            {
                Id = GameAuthenUI.entityId,
                Type = EntityTypes.title_player_account
            }
        };
        PlayFabEntityAPI.GetFiles(request, OnGetFileMeta, OnSharedFailure);
    }

    public void LoadAllFilesToUpload()
    {
        if (GlobalFileLock != 0)
        {
            Debug.LogError("This example overly restricts file operations for safety. Careful consideration must be made when doing multiple file operations in parallel to avoid conflict.");
            return;
        }

        GlobalFileLock += 1;
        var request = new GetFilesRequest
        {
            Entity = new EntityKey
            {
                Id = GameAuthenUI.entityId,
                Type = EntityTypes.title_player_account
            }
        };
        PlayFabEntityAPI.GetFiles(request, OnCheckMaxNumFiles, OnSharedFailure);
    }

    void OnCheckMaxNumFiles(GetFilesResponse result)
    {
        // The listing's own increment is undone before a delete is possibly started.
        GlobalFileLock -= 1;
        allFiles = result;

        // With 8 files listed, the file that the dictionary enumerates first is deleted and
        // OnDeleteSuccess then uploads; with 7 files, the upload starts at once.
        if (result.Metadata.Count >= MaxFiles)
        {
            GlobalFileLock += 1;
            var request = new DeleteFilesRequest
            {
                Entity = new EntityKey
                {
                    Id = GameAuthenUI.entityId,
                    Type = EntityTypes.title_player_account
                },
                FileNames = new List<string> { result.Metadata.Values.ElementAt<GetFileMetadata>(0).FileName }
            };
            PlayFabEntityAPI.DeleteFiles(request, OnDeleteSuccess, OnSharedFailure);
        }
        else
        {
            UploadFile();
        }
    }

    void OnDeleteSuccess(DeleteFilesResponse result)
    {
        // The counter must reach zero first, or UploadFile's check rejects the upload.
        GlobalFileLock -= 1;
        UploadFile();
    }


    #endregion

}
