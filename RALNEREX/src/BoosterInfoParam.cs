/// <summary>
/// Carries a booster's item id, gold and gem prices and its shop item component.
/// </summary>
public class BoosterInfoParam
{
    public ShopBoosterItemComp itemCompRef;
    public string itemId;
    public int goldPrice = 0;
    public int gemPrice = 0;
}
