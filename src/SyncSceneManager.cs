/*
 * Requests a full scene snapshot from the game server and rebuilds the local fish scene from the
 * reply. The scene id is stored, and fish ids listed in the reply are passed to the spawner as
 * dead. Then the background and the spawner switch to the scene using the reply's usetime.
 */
using UnityEngine;
using System.Collections.Generic;

using FishStructs;

public class SyncSceneManager : Singleton<SyncSceneManager>
{
    public SyncSceneManager()
    {

    }

    protected override void init()
    {
        MessageManager.register(110334, this._recSyncSceneRespone);
    }

    public void requestSyncScene(uint roomId,uint seatId)
    {
        SyncSceneRequest request = new SyncSceneRequest();
        request.uin = Global.userInfo.uin;
        request.roomId = roomId;
        // The seat argument travels in the request's tableId field.
        request.tableId = seatId;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    private void _recSyncSceneRespone(int id, byte[] buff)
    {
        SyncSceneRespone respone = new SyncSceneRespone(buff);

        bool reconnect = false;
        // Compared before sceneID is overwritten below; a differing id sets reconnect, which only
        // ChangeBackground receives.
        if (SceneManager.instance.sceneID != (int)respone.sceneId)
        {
            reconnect = true;
        }

        SceneManager.instance.sceneID = (int)respone.sceneId;

        // 死鱼
        List<int> deadFish = new List<int>();
        respone.fishdata.ForEach(i =>
        {
            deadFish.Add((int)i.fishid);
        });

        // 同步活鱼
        Spawner.instance.CreateSceneFishs((int)respone.sceneId, (int)respone.usetime, deadFish);

        //换背景
        GameBackground.instance.ChangeBackground((int)respone.sceneId, (int)respone.usetime, reconnect);
        Spawner.instance.ChangeScene((int)respone.sceneId, (int)respone.usetime,(SceneState)respone.status,true);
    }





}
