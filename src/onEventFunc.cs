/// <summary>
/// Handler of an EventSystem event: the event id and the object sent with it.
/// </summary>
public delegate void onEventFunc(int nEvent, object param);
