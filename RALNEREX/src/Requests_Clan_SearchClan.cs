/*
 * Searches clans by key text, with filters for join type, rank points, any location and a top
 * list, and merges the results into ADDataManager.searchClanResults.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Collections.Generic;
using UnityEngine;

public class SearchClanRequest : SGUBaseRequest
{
    public string keySearch;
    public int joinType;
    public int rankPointRequired;
    public bool locationAny;
    public bool getTop;

    /// <summary>
    /// By default the search asks for any location and no top list, with zero for join type and
    /// rank points.
    /// </summary>
    public SearchClanRequest(string _keySearch, int _joinType = 0, int _rankPointRequired = 0, bool _locationAny = true, bool _getTop = false)
    {
        keySearch = _keySearch;
        joinType = _joinType;
        locationAny = _locationAny;
        getTop = _getTop;
        rankPointRequired = _rankPointRequired;
        this.RequestType = RequestType.SEARCH_CLAN;
    }
}

public class SearchClanResponse : SGUBaseReceiveResponse
{
    public Dictionary<string, PFSearchClanResult> clans;

    public SearchClanResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        if (reader.AvailableBytes > 0)
        {
            clans = SerializeData.FromBinary<Dictionary<string, PFSearchClanResult>>(reader.GetBytesWithLength());
        }
    }

    public override void Execute()
    {
        if (clans != null)
        {
            if (ADDataManager.searchClanResults == null)
            {
                ADDataManager.searchClanResults = new Dictionary<string, PFSearchClanResult>();
            }

            // Results are merged by key, not replaced. An existing clan id is overwritten, and ids
            // missing from this reply stay, so a search for "a" followed by one for "b" keeps both
            // sets.
            foreach (var clan in clans)
            {
                ADDataManager.searchClanResults[clan.Key] = clan.Value;
            }
        }
    }
}
