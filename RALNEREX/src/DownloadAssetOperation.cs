/// <summary>
/// Progress of one config download, read by DownloadAssetUI: downloadProgress runs 0 to 1 and
/// isDone turns true when the download has finished, whether it succeeded or failed.
/// </summary>
public class DownloadAssetOperation
{
    public bool isDone;
    public float downloadProgress;
}
