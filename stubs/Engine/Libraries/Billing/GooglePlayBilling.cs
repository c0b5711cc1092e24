// Stand-in for the Google Play billing plugin: billing is not rebuilt, so no purchase is taken and
// every purchase flow answers "cancel" (unpaid), as the plugin answers: by a message to the
// receiver object's rechargeResult.
using UnityEngine;

public static class GooglePlayBilling
{
    public static void purchase(string receiver, string itemId, string orderId)
    {
        GameObject.Find(receiver).SendMessage("rechargeResult", "cancel");
    }
}
