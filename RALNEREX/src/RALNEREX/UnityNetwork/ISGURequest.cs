/*
 * Contract for a request that pairs a LiteMessage payload with its RequestType.
 */
namespace RALNEREX.UnityNetwork
{
    public interface ISGURequest
    {
        LiteMessage GetRequestData();
        RequestType GetRequestType();
    }
}
