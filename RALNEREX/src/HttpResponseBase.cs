/*
 * Base reply holding the server's integer error code.
 */
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class HttpResponseBase
{
    public int error;
    public HttpResponseBase()
    {
    }
}
