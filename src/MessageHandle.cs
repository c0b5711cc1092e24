/// <summary>
/// Handler of one server message: the id and the whole frame, header included.
/// </summary>
public delegate void MessageHandle(int nEvent, byte[] param);
