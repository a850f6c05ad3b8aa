/*
 * Holds the subscription type and unavailable overlay for a free-gift shop tile.
 */
using UnityEngine;

public class ShopFreeGiftComp : UICommonComp {
    public SubscritionType subscriptionType;
    public GameObject notAvaiableGO;
}
