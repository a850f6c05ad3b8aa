/*
 * Requests a PVE match; the request carries only its type.
 */
using RALNEREX.UnityNetwork;

public class PVEMatchRequest : SGUBaseRequest
{
    public PVEMatchRequest()
    {
        RequestType = RequestType.PVE_MATCH;
    }
}
