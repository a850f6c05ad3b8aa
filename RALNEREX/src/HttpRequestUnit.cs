/*
 * Carries one queued request through sending and reply. Send creates a GameObject with an
 * HttpRequestSender, which posts the request data and reports back through OnResponse. OnResponse
 * stores the result and raises isReceivedMessage for the manager to poll. Response later
 * deserializes the stored text into respType and passes it to the callback.
 */
using UnityEngine;
using System;
using UnityEngine.Networking;
using Pathfinding.Serialization.JsonFx;

internal class HttpRequestUnit
{
    public bool isReceivedMessage;
    public string url;
    private string messageReceived = string.Empty;
    private HttpRequestBase requestData;
    private Type respType;
    private Action<HttpResponseBase> callback;
    private GameObject messageSenderObject = null;
    public HttpRequestUnit(HttpRequestBase data, Type inRespType, Action<HttpResponseBase> inCallback)
    {
        requestData = data;
        callback = inCallback;
        respType = inRespType;
    }

    public void Send()
    {
        // A repeated Send destroys the previous sender object first, so a unit never holds more
        // than one.
        if (messageSenderObject != null)
        {
            GameObject.Destroy(messageSenderObject);
            messageSenderObject = null;
        }
        messageSenderObject = new GameObject("Message" + requestData.path);
        HttpRequestSender requestSender = messageSenderObject.AddComponent<HttpRequestSender>();
        if (requestSender != null)
        {
            requestSender.SendMessageToServer(url ?? HttpRequestManager.Instance.host + "/" + requestData.path, requestData.GetData(), OnResponse);
        }
    }

    public void OnResponse(string inErrorMessage, string inResult)
    {
        // An error is stored as an empty message, which makes Response pass null to the callback.
        if (inErrorMessage != null)
        {
            isReceivedMessage = true;
            messageReceived = string.Empty;
            return;
        }

        messageReceived = inResult;
        isReceivedMessage = true;
    }

    public void Response()
    {
        if (callback != null)
        {
            var resp = new HttpResponseBase();
            // If deserialization throws, the callback receives this object with error 1. JSON that
            // deserializes to something other than an HttpResponseBase reaches the callback as
            // null through the as cast.
            resp.error = 1;
            try
            {
                if (!string.IsNullOrEmpty(messageReceived))
                {
                    resp = JsonReader.Deserialize(messageReceived, respType) as HttpResponseBase;
                }
                else
                {
                    callback.Invoke(null);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Error at HttpResponse:" + e.Message + '\n' + e.StackTrace);
            }

            callback.Invoke(resp);
        }
    }

    void OnResponseError()
    {
        UIManager.ShowMessage("Request failed!\nPlease try again", (ret) =>
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            return true;
        });
    }
}
