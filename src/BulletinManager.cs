/*
 * Supplies bulletin notices to the UI. When the bulletin switch flag is off or GameManager reports
 * no bulletin fetched, GetNoticeData swaps the list for one built-in notice and GetListNum reports
 * 1. Otherwise both return _textList and _listNum as they stand.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletinManager : Singleton<BulletinManager>
{
    public int _listNum = 0;
    public List<FishStructs.NoticeData> _textList = new List<FishStructs.NoticeData>();
    public List<FishStructs.NoticeData> GetNoticeData()
    {
        if (!FlagManager.instance.SwitchFlag(FlagManager.flagStatus.BULLET_SWITCH) 
		|| !GameManager.instance.isGetBullet)
        {
			// Clearing first keeps repeated calls from piling up copies of the fallback notice.
			_textList.Clear();
            FishStructs.NoticeData _noticeData = new FishStructs.NoticeData();

            _noticeData.time = "2016.8.5";
            _noticeData.title =LanguageMgr.getValue(130256);
            _noticeData.note = string.Format(LanguageMgr.getValue(130257), CConfigManage.getString("APPNAME", string.Empty));
            _textList.Add(_noticeData);
        }
        return _textList;
    }

    public int GetListNum()
    {
        if (!FlagManager.instance.SwitchFlag(FlagManager.flagStatus.BULLET_SWITCH)
		|| !GameManager.instance.isGetBullet) {

            return 1;
        }
        return _listNum;
    }
}
