/// <summary>
/// Plain data holder for a chest's slot UI, type, shop id, gem price, rank and display flags.
/// </summary>
public class ChestInfoParam
{
    public ChestUI slotChestUI;
    public ChestType chestType;
    public int shopItemId;
    public int gemPrice;
    public bool isBuyFromShop;
    public bool onlyShowInfo;
    public bool onClaimReward;
    public bool rateBoxTrigger;
    public int chestRank;
}
