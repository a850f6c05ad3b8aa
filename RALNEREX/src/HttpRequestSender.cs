/*
 * Posts one form to a URL with Unity's WWW inside a coroutine and reports back through a callback
 * that takes an error string and a response text. Each sender lives on its own GameObject, which
 * persists across scene loads and destroys itself once the request completes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Text;

public class HttpRequestSender : MonoBehaviour
{
    private WWW www = null;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void SendMessageToServer(string inURL, WWWForm inPostData, Action<string, string> inEvent)
    {
        var data = inPostData.data;
        string s = System.Text.Encoding.Default.GetString(data);

        StartCoroutine(SendMessageAsync(inURL, inPostData, inEvent));
    }

    private IEnumerator SendMessageAsync(string inURL, WWWForm inPostData, Action<string, string> inEvent)
    {
        www = CreateWWW(inURL, inPostData);
        yield return www;
        if (www.isDone)
        {
            if (inEvent != null)
            {
                if (www.error != null)
                {
                    // On failure the callback gets the error and an empty text; on success it gets
                    // a null error and the body.
                    inEvent(www.error, string.Empty);
                }
                else
                {
                    inEvent(null, www.text);
                }
            }
            Destroy(this.gameObject);
        }
        www.Dispose();
    }

    private WWW CreateWWW(string inURL, WWWForm form)
    {
        var data = form.data;
        return new WWW(inURL, data, form.headers);
    }
}
