/*
 * Builds an OPEN_CHEST request in one of two forms, depending on which constructor is used.
 */
using RALNEREX.UnityNetwork;

public class OpenChestRequest : SGUBaseRequest
{
    public int chestType;
    public int openType;
    public int chestKey;
    public bool isBuyChest;
    public int itemId;

    /// <summary>
    /// The buying form sets isBuyChest and the item id, and leaves chestKey at 0.
    /// </summary>
    public OpenChestRequest(ChestType _chestType, OpenChestType _openType, int _itemId)
    {
        RequestType = RequestType.OPEN_CHEST;
        chestType = (int) _chestType;
        openType = (int) _openType;
        isBuyChest = true;
        itemId = _itemId;
    }
    /// <summary>
    /// The slot form uses chestKey to pick the slot and leaves isBuyChest false; isChestSlot only
    /// selects this overload.
    /// </summary>
    public OpenChestRequest(ChestType _chestType, OpenChestType _openType, int _chestKey, bool isChestSlot)
    {
        RequestType = RequestType.OPEN_CHEST;
        chestType = (int) _chestType;
        openType = (int) _openType;
        chestKey = _chestKey;
    }
}
