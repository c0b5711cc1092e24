/// <summary>
/// Item classes that the shop hides while items are off (ShopManager filters 5 and 6, and 6 also
/// while ITEM_SWITCH is off).
/// </summary>
public enum GiftItemClass
{
    USE_CLASS = 5,
    ELEMENT_CLASS = 6,
}
