/// <summary>
/// tDictItem ITEM_CLASS of the exchange goods the bag shows; the same classes as GiftItemClass.
/// </summary>
public enum ItemClass
{
    Phone = 5,
    Goods = 6,
}
