/*
 * Ping request with cmd "ping" that adds the client's version string to the base form fields.
 */
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class HttpRequestPingServer : HttpRequestBase
{
    string version;
	public HttpRequestPingServer(string _version)
    {
        cmd = "ping";
        version = _version;
    }

    public override WWWForm GetData()
    {
        var form = base.GetData();
        form.AddField("version", version);
        return form;
    }
}
