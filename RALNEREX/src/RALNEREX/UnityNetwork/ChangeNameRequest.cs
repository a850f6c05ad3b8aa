/*
 * Request asking the server to change the player's nickname to the given string.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

namespace RALNEREX.UnityNetwork
{
    public class ChangeNameRequest : SGUBaseRequest
    {
        public string newNickname;
        public ChangeNameRequest(string _newNickname) : base()
        {
            this.newNickname = _newNickname;
            this.RequestType = RequestType.CHANGE_NAME;
        }
    }
}
