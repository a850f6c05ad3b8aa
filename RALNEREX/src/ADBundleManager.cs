using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Fetches updated config tables from the download server and hands them to
/// SGConfigManager.LoadConfigByTextAssets. The server at configServerUrl serves "index.txt", one
/// asset name a line (a config class name, or "ConfigTierAndStar"), and "&lt;name&gt;.json" for each.
/// If the server cannot be reached the download ends (isDone) and the local tables stay.
/// </summary>
public class ADBundleManager : ManualSingletonMono<ADBundleManager>
{
    public string configServerUrl = "http://127.0.0.1:9080/configs/";

    public IEnumerator DownloadConfigs(DownloadAssetOperation operation)
    {
        List<TextAsset> assets = new List<TextAsset>();
        string[] names = null;
        using (UnityWebRequest request = UnityWebRequest.Get(configServerUrl + "index.txt"))
        {
            yield return request.SendWebRequest();
            if (request.isNetworkError || request.isHttpError)
            {
                Debug.LogWarning("Download configs failed: " + request.error);
                operation.isDone = true;
                yield break;
            }
            names = request.downloadHandler.text.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        for (int i = 0; i < names.Length; i++)
        {
            string assetName = names[i].Trim();
            using (UnityWebRequest request = UnityWebRequest.Get(configServerUrl + assetName + ".json"))
            {
                yield return request.SendWebRequest();
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogWarning("Download config " + assetName + " failed: " + request.error);
                    operation.isDone = true;
                    yield break;
                }
                TextAsset asset = new TextAsset(request.downloadHandler.text);
                asset.name = assetName;
                assets.Add(asset);
            }
            operation.downloadProgress = (i + 1f) / names.Length;
        }

        ManualSingletonMono<SGConfigManager>.Instance.LoadConfigByTextAssets(assets.ToArray());
        operation.downloadProgress = 1f;
        operation.isDone = true;
    }
}
