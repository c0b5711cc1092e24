/// <summary>
/// Receives the data native code returns for one ExternalInterface.callExtern request.
/// </summary>
public delegate void ExternalInterfaceCallback(string data);
