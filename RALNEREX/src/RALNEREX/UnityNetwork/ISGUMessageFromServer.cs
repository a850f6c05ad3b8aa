/*
 * Contract for an incoming server message: Read parses raw bytes, and Process is a separate step.
 */
namespace RALNEREX.UnityNetwork
{
    public interface ISGUMessageFromServer
    {
        void Read(byte[] data);
        void Process();
    }
}
