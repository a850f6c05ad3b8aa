/*
 * Contract for an outgoing message that builds its payload as a LiteMessage.
 */
namespace RALNEREX.UnityNetwork
{
    public interface ISGUFMessageToServer
    {
        LiteMessage GetRequestData();
    }
}
