/*
 * Contract for a response that reads its fields from a LiteNetLib NetDataReader, with Execute as a
 * separate step.
 */
using LiteNetLib.Utils;

namespace RALNEREX.UnityNetwork
{
    public interface ISGUReceiveResponse
    {
        void Read(NetDataReader reader);
        void Execute();
    }
}
