/*
 * Builds a request that moves a clan member, named by targetPFId, to a new member type, and reads
 * a reply holding the new type, the target id and a selfDemoted flag.
 */
using LiteNetLib.Utils;
using System.Text;

namespace RALNEREX.UnityNetwork
{
    public class ChangeMemberRoleRequest : SGUBaseRequest
    {
        public int newTargetMemberType;
        public string targetPFId;

        public ChangeMemberRoleRequest(string _targetPFId, int _newTargetMemberType)
        {
            targetPFId = _targetPFId;
            newTargetMemberType = _newTargetMemberType;
            this.RequestType = RequestType.CHANGE_MEMBER_ROLE;
        }
    }

    public class ChangeMemberRoleResponse : SGUBaseReceiveResponse
    {
        public int newTargetMemberType;
        public string targetPlayFabId;
        public bool selfDemoted;

        public ChangeMemberRoleResponse(int errorCode) : base(errorCode)
        {

        }
        public override void Read(NetDataReader reader)
        {
            newTargetMemberType = reader.GetInt();
            targetPlayFabId = reader.GetString();
            selfDemoted = reader.GetBool();
        }

        public override void Execute()
        {
            // Only a self demotion changes local state. mt is set to 2 on both copies of the
            // player's membership, and the player's id must already be a key in myMembersInfo
            // because the indexer is used.
            if (selfDemoted)
            {
                SGPlayersManager.PlayerMe.memberMeInfo.mt = 2;
                ADDataManager.myMembersInfo[SGPlayersManager.PlayerMe.PlayFabId].mt = 2;
            }
        }
    }
}
