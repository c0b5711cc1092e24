/// <summary>
/// Why the shop list was asked for; only Shop opens the shop window when the list arrives.
/// </summary>
public enum ShopListRequestType
{
    Shop,
    VipPackage,
}
