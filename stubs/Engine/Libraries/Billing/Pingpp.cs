// Stand-in for the Ping++ payment SDK: billing is not rebuilt, so no payment is taken and every
// charge handed to it answers "cancel" (unpaid).
using System;

public static class Pingpp
{
    public static void createPayment(string charge, Action<string> onResult)
    {
        onResult("cancel");
    }
}
