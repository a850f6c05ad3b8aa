/*
 * Ping reply whose error code maps to success (0), maintenance (1) or version mismatch (2), plus
 * an ip string.
 */
using UnityEngine;

public class HttpResponsePingServer : HttpResponseBase
{
    public bool Success => error == 0;
    public bool IsMaintain => error == 1;
    public bool IsVersionMisMatch => error == 2;
    public string ip = string.Empty;
    public HttpResponsePingServer() : base() {

    }
}
