/*
 * Serves as a template data module. While initialised it listens for MESG_COMMON_PACK and answers
 * each such message by raising DATA_GET_FRIEND_LEVEL, without reading the payload.
 */
using System.Collections.Generic;

class CDataDemo : DataModule
{
    private List<object> _dataList = new List<object>();

    public override bool init()
    {
        MessageManager.register((int)FishProtocol.MESG_COMMON_PACK, _onRespone);

        return true;
    }

    public override void release()
    {
        MessageManager.unregister((int)FishProtocol.MESG_COMMON_PACK, _onRespone);
    }

    public override void clear()
    {
        _dataList.Clear();
    }

    private void _onRespone(int id, byte[] buff)
    {
        EventSystem.sendEvent((int)Events.DATA_GET_FRIEND_LEVEL, null);
    }
}
