/// <summary>
/// Events of the VIP package shop.
/// </summary>
public static class EventType
{
    public enum LocalEvent
    {
        vipPackagePayment = 700,
        vipPackageInfoResponse,
        vipPackagePaymentResultResponse,
        BuyRetDiscountGiftResponse
    }
}
