/// <summary>
/// Told the downloaded length once a plain web download has finished.
/// </summary>
public delegate void OnRequestFinishedDelegateWeb(int length);
