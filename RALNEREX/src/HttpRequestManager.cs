/*
 * Queues HTTP requests and sends them one at a time from Unity's per-frame Update, so callbacks
 * run on the main thread in the order the requests were made. SendRequest wraps each request in an
 * HttpRequestUnit and enqueues it. Update sends the unit at the head of the queue, then polls it
 * on later frames until it reports a reply. It then fires that unit's callback and dequeues it.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

public class HttpRequestManager : ManualSingletonMono<HttpRequestManager>
{
    public enum ServerPortal
    {
        LOCAL,
        DEV,
        REAL,
    }

    public ServerPortal serverType;
    public string host = "127.0.0.1:7070";
    
    /// <summary>
    /// The head unit stays in this queue while its request is in flight and is removed only after
    /// its response has been delivered.
    /// </summary>
    Queue<HttpRequestUnit> queueNetworkMessageUnit = new Queue<HttpRequestUnit>();
    HttpRequestUnit waitToResponseUnit = null;

    public HttpRequestManager()
    {
    }

    public void SendRequest(HttpRequestBase request, Type respType, Action<HttpResponseBase> onResp)
    {
        SendRequest(request, respType, onResp, null);
    }

    public void SendRequest(HttpRequestBase request, Type respType, Action<HttpResponseBase> onResp, string url)
    {
        HttpRequestUnit unit = new HttpRequestUnit(request, respType, onResp);
        // A null url makes the unit build its address from host and the request path when it
        // sends.
        unit.url = url;
        queueNetworkMessageUnit.Enqueue(unit);
    }

    void Update()
    {
        if (queueNetworkMessageUnit.Count <= 0)
        {
            return;
        }

        if (waitToResponseUnit != null)
        {
            // This flag is set by the unit's OnResponse, and no further request is sent until it
            // is true.
            if (waitToResponseUnit.isReceivedMessage)
            {
                waitToResponseUnit.Response();
                waitToResponseUnit = null;
                queueNetworkMessageUnit.Dequeue();
            }
        }
        else
        {
            HttpRequestUnit unit = queueNetworkMessageUnit.Peek();
            unit.Send();
            waitToResponseUnit = unit;
        }
    }

    public void Clear()
    {
        // Dropping the in-flight unit means its callback never runs, even if a reply arrives
        // later.
        waitToResponseUnit = null;
        queueNetworkMessageUnit.Clear();
    }
}
