/*
 * Reads the nickname the server returned and applies it locally, counting one more name change.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

namespace RALNEREX.UnityNetwork
{
    public class ChangeNameResponse : SGUBaseReceiveResponse
    {
        public string newNickname;

        public ChangeNameResponse(int errorCode) : base(errorCode) { }

        public override void Read(NetDataReader reader)
        {
            this.newNickname = reader.GetString();
        }

        public override void Execute()
        {
            // Uses the nickname sent back by the server, not the one that was requested.
            SGPlayersManager.PlayerMe.Nickname = newNickname;
            SGPlayersManager.PlayerMe.Property.CountChangedName++;
        }
    }
}
