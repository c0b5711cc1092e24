/// <summary>
/// RechargeItem.type values; PayBase knows 1 (recharge) and 98 (item).
/// </summary>
public static class ShoppingType
{
    public const int vip_package = 99;
}
