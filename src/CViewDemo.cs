/// <summary>
/// Serves as a template view: start registers OnInit for DATA_INITED, where it fetches CDataDemo,
/// and onDisable unregisters it.
/// </summary>
class CViewDemo
{
    private void start()
    {
        EventSystem.register((int)Events.DATA_INITED, OnInit);
    }

    private void OnInit(int id, object parm)
    {
        CDataDemo data = DataCenter.getModule<CDataDemo>();
    }

    private void onDisable()
    {
        EventSystem.unregEvent((int)Events.DATA_INITED, OnInit);
    }
}
