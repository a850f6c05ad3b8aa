/*
 * GetPVEMatchReplayResponse carries the replay list that the PVE replay board displays.
 */
using System.Collections.Generic;

public class GetPEquipResponse : SNQNetworkBaseResponse {
	public Dictionary<long, long> monsterHP;
}

public class GetPVEMatchReplayResponse : SNQNetworkBaseResponse {
	public List<PFPlayerMatchReplayPVEInfo> listPlayerMatchReplay;
}
