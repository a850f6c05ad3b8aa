/*
 * Short ids for custom UNET message types, in blocks: server responses and emits take 999 to 1002,
 * client sends take 1003, and chat takes 1200 to 1202, with each value distinct.
 */
using UnityEngine.Networking;

namespace RALNEREX.UnityNetwork
{
    public class CustomUnetMsgTypes
    {
        // Server messages offset
        public const short OnServerResponseStrError = 999;
        public const short OnServerResponseIntError = 1000;
        public const short OnRequestResponse = 1001;
        public const short OnServerEmit = 1002;

        // Client messages offset
        public const short OnClientSendMessage = 1003;

        // Chat messages offset
        public const short OnPublicMessage = 1200;
        public const short OnPrivateMessage = 1201;
        public const short OnClanMessage = 1202;
    }
}
