/// <summary>
/// REQUEST and DONATE are pinned to 0 and 1.
/// </summary>
public enum ClanDonateAction
{
    REQUEST = 0, //- xin nâng cấp khả năng
    DONATE = 1 //- tặng khả năng
}
