using System.Collections.Generic;
using System;

/// <summary>
/// Today's daily deals.
/// </summary>
[Serializable]
public class PFDailyDeal
{
    public List<PFDailyDealDetail> list = new List<PFDailyDealDetail>();
}
