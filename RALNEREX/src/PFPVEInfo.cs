using System;

/// <summary>
/// Tower key recharge: when the next key comes and the recharge cap.
/// </summary>
[Serializable]
public class PFPVEInfo
{
    public DateTime timeRechargeTK;
    public int rechargeMaxTK;
}
