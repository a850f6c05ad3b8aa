using System;

/// <summary>
/// Experience a reward gives to an owned ability or character (itemId is its id as text).
/// </summary>
[Serializable]
public class ItemRewardExp
{
    public string itemId;
    public int expReward;
}
