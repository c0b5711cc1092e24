/// <summary>
/// Id of the gift shop's login reply, which carries the shop's web address.
/// </summary>
public enum MSG
{
    GIFTSHOP_URL = 110376
}
