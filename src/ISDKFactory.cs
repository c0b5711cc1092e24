/// <summary>
/// A pay channel as NewPayManager keeps it: the pay model for one purchase and the controller
/// component that drives the SDK.
/// </summary>
public interface ISDKFactory
{
    string channelName { get; }

    void init();

    PayBase getPayModel();

    SDKBase getPayController();
}
