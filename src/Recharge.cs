public class Recharge
{
    /// <summary>
    /// tDictVipRecharge Label: the badge on a recharge item.
    /// </summary>
    public enum RECHARGE_STATUS
    {
        NORMAL = 0,
        RECOMMENDED = 1,
        NEW = 2,
    }
}
