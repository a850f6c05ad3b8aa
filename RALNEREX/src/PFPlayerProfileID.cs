using System;

/// <summary>
/// A player's PlayFab id and title entity id.
/// </summary>
[Serializable]
public class PFPlayerProfileID
{
    public string playFabId;
    public string entityId;
}
