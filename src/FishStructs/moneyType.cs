namespace FishStructs
{
    /// <summary>
    /// The type in a "type:amount" gift of tDictVipRecharge, numbered as the reward types of
    /// FirstChargePanel: 1 diamond coin, 2 gold, 3 ticket.
    /// </summary>
    public enum moneyType
    {
        Coin = 1,
        Condolences = 2,
        Ticket = 3,
    }
}
