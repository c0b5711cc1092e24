/*
 * Tracks the client-side state of one fishing-game room and exchanges its messages with the game
 * server. init maps message ids to handlers, and each handler decodes a byte buffer and updates a
 * per-seat player list, the local seat and the room data, then refreshes the game UI. Entering is
 * a two-step exchange: _recGame stores the entry response, and the following scene message replays
 * it through onRecGame, which fills the player list and sets mySeat. Shots and hits are sent from
 * here, bullets are deducted locally, and leaveGame followed by leaveScene resets all shared
 * state.
 */
using DG.Tweening;
using FishStructs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Handlers run as registered callbacks, so all state below is shared between request methods and
/// incoming server messages.
/// </summary>
public class SceneManager : Singleton<SceneManager>
{
    /// <summary>
    /// Zero means no scene is loaded; isInScene tests this, _recScene sets it and leaveScene resets
    /// it to zero.
    /// </summary>
    [HideInInspector]
    public int sceneID;
    [HideInInspector]
    public RoomData roomData;
    /// <summary>
    /// Room id copied from a successful entry response, next to the roomData looked up for it.
    /// </summary>
    [HideInInspector]
    public uint roomId;
    /// <summary>
    /// Zero-based seat of the local player, or -1 when not seated; the server's seat number minus
    /// one.
    /// </summary>
    [HideInInspector]
    public int mySeat = -1;
    /// <summary>
    /// Sent as the order field of each shot request; set back to 1 on entering a room and in
    /// leaveScene.
    /// </summary>
    [HideInInspector]
    public int bulletID = 1;
    /// <summary>
    /// Goes up by one for each local shot that passes the bullet check and down by one for each hit
    /// request; leaveScene resets it to zero.
    /// </summary>
    [HideInInspector]
    public int bulletCount;
    /// <summary>
    /// Holds the score of the most recent catch message and is passed on to Spawner.CatchFish.
    /// </summary>
    [HideInInspector]
    private int TotalScore = 0;
    private bool isInGame = false;
    /// <summary>
    /// Lazily created and then overwritten field by field by each design-room info response.
    /// </summary>
    public RoomListData chRoomData;
    /// <summary>
    /// Counts challenge broadcasts shown while in a normal room.
    /// </summary>
    [HideInInspector]
    public int notifyCount = 0;
    /// <summary>
    /// One record per occupied seat; seatid values are stored zero-based, and lookups return the
    /// first match.
    /// </summary>
    private List<GameUserData> playerData = new List<GameUserData>();

    private bool inBackground = false;

    /// <summary>
    /// Cleared by reqChangeGun to block repeat requests; nothing in this class sets it back to
    /// true, which is done through CanChangeGun.
    /// </summary>
    private bool _canChangeGunLevel = true;

    /// <summary>
    /// Coin and rocket container transforms, found under the game scene on first use and cached.
    /// </summary>
    private Transform coinNode;
    private Transform netNode;

    /// <summary>
    /// When set, leaving a room that is not flag 1 re-enters JoyManager's normal room and clears
    /// the flag.
    /// </summary>
    [HideInInspector]
    public bool bToJoy = false;

    /// <summary>
    /// Entry response kept from _recGame until the scene message hands it to onRecGame, which
    /// clears it.
    /// </summary>
    IntoGameRespone _gameResonse;
    public bool CanChangeGun
    {
        get
        {
            return _canChangeGunLevel;
        }

        set
        {
            _canChangeGunLevel = value;
        }
    }

    public bool IsInGame
    {
        get
        {
            return isInGame;
        }
        set
        {
            isInGame = value;
        }
    }

    public bool InBackground
    {
        get
        {
            return inBackground;
        }

        set
        {
            inBackground = value;
        }
    }
    public delegate void LeaveGameDelegate();
    /// <summary>
    /// Raised at the end of leaveGame, after the scene state has been reset.
    /// </summary>
    public event LeaveGameDelegate OnLeaveGame;

    public delegate void StartGameDelegate(int gameType);
    /// <summary>
    /// Receives 1 for rooms with flag 1 or 2 and 2 for any other room.
    /// </summary>
    public event StartGameDelegate OnStartGame;

    /// <summary>
    /// Binds each server message id to its handler; ids 110030 and 110031 go to an empty handler so
    /// they are received and dropped.
    /// </summary>
    protected override void init()
    {
        MessageManager.register(110002, new MessageHandle(_recGame));
        MessageManager.register(110004, new MessageHandle(_recScene));
        MessageManager.register(110010, new MessageHandle(_recSceneState));
        MessageManager.register(110005, new MessageHandle(_recCatchFish));
        MessageManager.register(110003, new MessageHandle(_recLeaveGame));
        MessageManager.register(110006, new MessageHandle(_recOtherJoinGame));
        MessageManager.register(110007, new MessageHandle(_recPlayerInfoChange));
        MessageManager.register(110009, new MessageHandle(_recShoot));
        MessageManager.register(110026, _recOutCompetRespone);
        MessageManager.register(110030, _recNoUseMsg);
        MessageManager.register(110031, _recNoUseMsg);
        MessageManager.register(110032, _recCompetBroadcastRespone);
        MessageManager.register(110033, _recDesignRoomInfoRespone);

        //新手奖励礼金鱼
        MessageManager.register(120001, _recDoubleRewardRespone);
        MessageManager.register(120002, _recDoubleRewardResponeReady);
    }

    public bool isInScene()
    {
        return sceneID != 0;
    }

    /// <summary>
    /// Linear scan by zero-based seat; returns null when no player holds that seat.
    /// </summary>
    public GameUserData getUserData(int seat)
    {
        for (int i = 0, length = playerData.Count; i < length; ++i)
            if (playerData[i].seatid == seat)
                return playerData[i];
        return null;
    }

    /// <summary>
    /// Same scan keyed by user id, returning the first match or null.
    /// </summary>
    public GameUserData getUserDataByUin(uint uin)
    {
        for (int i = 0, length = playerData.Count; i < length; ++i)
            if (playerData[i].uin == uin)
                return playerData[i];
        return null;
    }

    /// <summary>
    /// One shot costs the gun's gunLevel in bullets, for example 5 bullets with a level-10 gun
    /// gives false; it also returns false when the local seat has no record.
    /// </summary>
    public bool isBulletEnough()
    {
        GameUserData userData = getUserData(mySeat);
        if (userData == null)
            return false;

        GunData gunData = DataManager.instance.getGun(userData.gunid);
        if (userData.bullet < gunData.gunLevel)
            return false;
        return true;
    }

    /// <summary>
    /// Reports the local balance through the out parameter, which stays 0 and returns false when
    /// the local seat has no record.
    /// </summary>
    public bool getMyBullet(out uint bullet)
    {
        bullet = 0;

        GameUserData userData = getUserData(mySeat);
        if (userData == null)
            return false;

        bullet = userData.bullet;
        return true;
    }

    /// <summary>
    /// In flag-1 rooms the bullet field carries the match score, so the global coin value is not
    /// copied into it there.
    /// </summary>
    public void updateMyBullet()
    {
        GameUserData userData = getUserData(mySeat);
        if (userData == null)
            return;

        if (roomData != null)
        {
            if (roomData.roomFlag == 1) //比赛场子弹播socre
            {
                return;
            }
        }
        userData.bullet = Global.userInfo.coin;
    }

    /// <summary>
    /// Opens a 10-second wait window that _recGame hides when the entry response arrives.
    /// </summary>
    public void reqEnterGame(uint roomID)
    {
        WaitWindow.instance.showWaitWindow(10);
        IntoGameRequest request = new IntoGameRequest();
        request.uin = Global.userInfo.uin;
        request.room_id = roomID;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130363));
    }

    /// <summary>
    /// Stops the local shooting state machine before the leave request is sent, so no further shots
    /// go out.
    /// </summary>
    public void reqLeaveGame()
    {
        ShootManager.onState(ShootMgrTools.STATE.STOP);
        OutGameRequest request = new OutGameRequest();
        request.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// Handles the power-gun notice; seatId arrives one-based and is shifted by one to match mySeat
    /// and FireMgr's gun slots.
    /// </summary>
    void _recDoubleRewardRespone(int id, byte[] buff)
    {
        protoDoubleRewardNotice rewardRespone = new protoDoubleRewardNotice(buff);
        GameObject gun = FireMgr.Instance.GetGun(rewardRespone.seatId - 1);
        gun.SetActive(true);
        Gun guns = gun.transform.GetComponent<Gun>();
        bool isMe =false;
        if (rewardRespone.seatId - 1 == Singleton<SceneManager>.instance.mySeat)
        {
            isMe = true;
        }
        else
        {
            isMe = false;
        }

        // A positive timeLeft starts double mode with that time; zero or less ends it and restores
        // the gun saved in tempGunID.
        if (rewardRespone.timeLeft > 0)
        {
            guns.IsDouble = true;
            guns.setGun(isMe, rewardRespone.timeLeft);
            if (rewardRespone.seatId - 1 == Singleton<SceneManager>.instance.mySeat)
            {
                // The power guide appears only for the local player's seat.
                PowerGuide.instance.show(rewardRespone.seatId - 1);
            }
            GameManager.instance.isPower = true;
        }
        else
        {
            guns.IsDouble = false;
            GameManager.instance.isPower = false;
            guns.isChange = true;
            // The effect is removed from the first child of the gun's "Gun" node before the normal
            // gun is set back.
            PowerEffect.Instance.Disappear(gun.transform.FindChild("Gun").GetChild(0).gameObject);
            guns.setGun(guns.tempGunID, isMe, true);

        }
    }

    /// <summary>
    /// Plays the power effect from the gun toward the fish named by fishInsId; if the fish or its
    /// object is gone, nothing is played after isChange is cleared.
    /// </summary>
    void _recDoubleRewardResponeReady(int id, byte[] buff)
    {
        Vector3 pos = Vector3.zero;
        protoDoubleRewardReady rewardReadyRespone = new protoDoubleRewardReady(buff);
        GameObject gun = FireMgr.Instance.GetGun(rewardReadyRespone.seatId - 1).transform.gameObject;
        Gun guns = gun.transform.GetComponent<Gun>();
        guns.isChange = false;
        FishObject fishObj;
        Spawner.instance._tempMapFish.TryGetValue((int)rewardReadyRespone.fishInsId, out fishObj);
        if (fishObj != null && fishObj.FishObj != null)
        {
            pos = fishObj.FishObj.transform.position;
        }
        else
        {
            return;
        }
        PowerEffect.Instance.powerEffect(gun, pos);


    }



    /// <summary>
    /// Shot coordinates are scaled by 10000 into integers, for example 0.25 becomes 2500, and
    /// _recShoot divides them back.
    /// </summary>
    public void reqShoot(float x, float y)
    {
        ShootRequest request = new ShootRequest();
        request.uin = Global.userInfo.uin;
        request.order = (uint)bulletID;
        request.x = (int)(x * 10000);
        request.y = (int)(y * 10000);
        request.is_robot = 0;
        // The request goes out before the local balance check; when the balance is below gunLevel
        // the method returns without deducting, counting or touching the guide counter.
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);

        GameUserData user = getUserData(mySeat);
        GunData gun = DataManager.instance.getGun(user.gunid);
        if (user.bullet >= gun.gunLevel)
            user.bullet -= (uint)gun.gunLevel;
        else
            return;
        GameWindow.Instance.onPlayerInfoChange(user);
        bulletCount += 1;
        // The stored bullet_count grows by one per shot up to 10; from then on every shot calls
        // setGuide.
        int bullets = PlayerPrefs.GetInt("bullet_count");
        if (bullets >= 10)
        {
            setGuide();
        }
        else
        {
            bullets += 1;
            PlayerPrefs.SetInt("bullet_count", bullets);

        }


    }

    /// <summary>
    /// Each entry packs a formation group in bits 8 to 19 and a fish index in bits 0 to 7, for
    /// example 0x01203 gives group 0x12 (18) and fish 3; the full packed value is what gets sent as
    /// the fish id.
    /// </summary>
    public void reqHitFish(ArrayList fishs, int bullet, int isRobot, uint uin)
    {
        HitFishRequest request = new HitFishRequest();
        request.uin = uin;
        request.order = (uint)bullet;
        request.is_robot = isRobot;

        int counter = 0;
        int len = fishs.Count;
        for (int i = 0; i < len; i++)
        {
            int groupID = ((int)fishs[i] & 0xFFF00) >> 8;
            int fishID = (int)fishs[i] & 0x000FF;
            FormationData formFish = DataManager.instance.getFormationFish(groupID, fishID);
            // Entries with no formation record are logged and left out of the request.
            if (formFish == null)
            {
                QWDebug.LogWarning(String.Format("***** reqHitFish fish not found ***** {0} {1}", groupID, fishID));
                continue;
            }

            FishData fish = DataManager.instance.getFish(formFish.fishTypeID);
            // Types 1 and 2 are ordinary fish added to fishdata; the other types fill single-value
            // fields, so a later entry of the same type overwrites an earlier one.
            if (fish.type == 1 || fish.type == 2)
            {
                // counter grows on every ordinary fish, so with a limit of 3 the fourth and later
                // ordinary fish are skipped.
                if (counter++ < Global.maxCatchNormalFish)//条数已经从服务器获取
                {
                    FishStructs.FishData d = new FishStructs.FishData();
                    uint.TryParse(fishs[i].ToString(), out d.fishid);
                    request.fishdata.Add(d);
                }
            }
            else if (fish.type == 3)
            {
                // Type 3 puts its own id in fishtypedata and the fish that Spawner links to it
                // into fishtypeid.
                uint.TryParse(fishs[i].ToString(), out request.fishtypedata);
                List<int> bombFishs = Spawner.instance.getTypeBombFish((int)fishs[i]);
                int bombLen = bombFishs.Count;
                for (int j = 0; j < bombLen; j++)/////////////////////////////////将类型炸弹在此传递，没有ID
                {
                    FishStructs.FishData d = new FishStructs.FishData();
                    uint.TryParse(bombFishs[j].ToString(), out d.fishid);
                    request.fishtypeid.Add(d);
                }
            }
            else if (fish.type == 6)
            {
                // Type 6 puts its id in fishscreendata and adds the fish Spawner links to it to
                // the ordinary fishdata list.
                uint.TryParse(fishs[i].ToString(), out request.fishscreendata);
                List<int> bombFishs = Spawner.instance.getAllScreenBombFish((int)fishs[i]);
                int bombLen = bombFishs.Count;
                for (int j = 0; j < bombLen; j++)/////////////////////////////////将全屏炸弹在此传递，ID
                {
                    FishStructs.FishData d = new FishStructs.FishData();
                    uint.TryParse(bombFishs[j].ToString(), out d.fishid);
                    request.fishdata.Add(d);
                }
            }
            else if (fish.type == 4)
            {
                uint.TryParse(fishs[i].ToString(), out request.fishscreendata);
            }
            else if (fish.type == 5)
            {
                uint.TryParse(fishs[i].ToString(), out request.fishbilldata);
            }
        }

        // Nothing is sent for an empty list, but bulletCount is still decreased below.
        if (len > 0)
            NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);

        bulletCount -= 1;
    }

    public void reqChangeBullet(int action)
    {
        ChangeBulletRequest request = new ChangeBulletRequest();
        request.uin = Global.userInfo.uin;
        request.action = (short)action;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// Only one gun change is sent until CanChangeGun is set back to true.
    /// </summary>
    public void reqChangeGun(uint gunID)
    {
        if (_canChangeGunLevel == false)
        {
            return;
        }
        _canChangeGunLevel = false;
        DebugProcess.addLog("Request Change gun");
        ChangeGunRequest request = new ChangeGunRequest();
        request.uin = Global.userInfo.uin;
        request.id = (short)gunID;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// Hides the wait window and keeps the response; a flag of 1 does nothing more here, because
    /// entry finishes when the scene message arrives.
    /// </summary>
    void _recGame(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        _gameResonse = new IntoGameRespone(buff);
        // Each negative flag shows its own message: -1 offers leaving, -4 refreshes the table
        // list, -5 offers a recharge, -6 offers fast entry, and any unlisted code shows a generic
        // text.
        if (_gameResonse.intoroom_flag != 1)
        {
            //是捕鱼、等待界面错误码提示显示问题
            if (_gameResonse.intoroom_flag == -1)
            {
                StringBuilder str = new StringBuilder();
                str.Append(LanguageMgr.getValue(150114));
                // maxscore is placed between two localized texts, as it is for -5 and -6.
                str.Append(_gameResonse.maxscore);
                str.Append(LanguageMgr.getValue(150115));
                NotifyWindow.instance.hideMessage();
                EnterNoticeWindow.instance.showMessage
                    (str.ToString(), 2, new EnterNoticeWindow.NotifyBtnClick(LeaveGame));
            }
            else if (_gameResonse.intoroom_flag == -2)
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130366), 1);
            else if (_gameResonse.intoroom_flag == -3)
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130367), 1);
            else if (_gameResonse.intoroom_flag == -4)
            {
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130447), 1, () =>
                {
                    TablePanel.instance.requestTableInfo();
                });
            }
            else if (_gameResonse.intoroom_flag == -5)
            {
                StringBuilder str = new StringBuilder();
                str.Append(LanguageMgr.getValue(150116));
                str.Append(_gameResonse.maxscore);
                str.Append(LanguageMgr.getValue(150115));
                NotifyWindow.instance.showMessage(str.ToString(), 2, new NotifyWindow.NotifyBtnClick(HallManager.instance.rechargeGold));
            }
            else if (_gameResonse.intoroom_flag == -6)//金鲨场VIP等级不足
            {
                StringBuilder str = new StringBuilder();
                str.Append(LanguageMgr.getValue(150117));
                str.Append(_gameResonse.maxscore);
                str.Append(LanguageMgr.getValue(150118));
                NotifyWindow.instance.showMessage(str.ToString(), 2, () =>
                {
                    RoomManager.instance._reqFastEnterRoom();
                });
            }
            else
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130245), 1);
        }
    }
    /// <summary>
    /// Button callback for the -1 entry error.
    /// </summary>
    public void LeaveGame()
    {
        HallManager.instance.ReturnFishAndPay();
    }

    /// <summary>
    /// Replays the stored entry response; with null it only sets up the rocker and returns, which
    /// is what later scene messages hit once _gameResonse is cleared.
    /// </summary>
    private void onRecGame(IntoGameRespone msg)
    {
        SetWindow.Instance.initRocker();
        if (msg == null)
            return;

        QWDebug.Log("***** MsgType.INTOGAMERESPONE ***** " + msg.intoroom_flag);
        if (msg.intoroom_flag == 1)
        {
            //进入游戏
            {
                string uiKey = "D001";
                string stringValue = string.Empty;
                UserOperator.sendOparation(uiKey, stringValue);
            }

            roomId = msg.room_id;
            // An unknown room id shows an error whose button sends a leave request, and no player
            // state is set.
            roomData = DataManager.instance.getRoom((int)msg.room_id);
            if (roomData == null)
            { 
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130369), 1, new NotifyWindow.NotifyBtnClick(reqLeaveGame));
                return;
            }
            if (roomData.roomFlag == 1
             || roomData.roomFlag == 2)
            {
                Singleton<PvpManager>.instance.requestPvpInfo(msg.room_id);
                Singleton<PvpManager>.instance.requestTopThreeRank(msg.room_id);
                PvpGameInfoPanel.instance.setGameLeftTime(msg.lefttime);
                if (OnStartGame != null)//进入游戏
                {
                    OnStartGame(1);
                }
            }
            else
            {
                if (OnStartGame != null)//进入游戏
                {
                    OnStartGame(2);
                }
            }

            // For the joy event's normal room while JoyManager reports status 3, the joy ranking
            // and its remaining time are shown.
            if (roomData.roomFlag == 0 && roomData.roomID == JoyManager.instance.normalRoomId && JoyManager.instance.joyGameStatus == 3)
            {
                PvpGameInfoPanel.instance.repeatingInvakeJoyRank();
                PvpGameInfoPanel.instance.setGameLeftTime((uint)JoyManager.instance.leftTime());
            }

            IsInGame = true;
            bulletID = 1;
            // The list is rebuilt from the response so records from an earlier room do not remain.
            playerData.Clear();
            HallController.Instance.EnterGame();

            for (int i = 0, length = msg.userdata.Count; i < length; ++i)
            {
                // The seat is shifted to zero-based on the message record itself before it is
                // stored, so the stored record and mySeat agree.
                msg.userdata[i].seatid -= 1;
                playerData.Add(msg.userdata[i]);
                if (msg.userdata[i].uin == Global.userInfo.uin)
                {
                    mySeat = (int)msg.userdata[i].seatid;
                    if (Global.userInfo.vip > 0)
                    {
                        VipNotice.Instance.setVipNotice(mySeat, (int)Global.userInfo.vip);
                    }
                }
                GameWindow.Instance.PlayerEnter((int)msg.userdata[i].seatid, true);
            }
            NotifyWindow.instance.hideMessage();
        }
        _gameResonse = null;
    }

    /// <summary>
    /// Sets up the scene; isInitScene is read before sceneID is overwritten, so it is true only for
    /// the first scene after entering.
    /// </summary>
    void _recScene(int id, byte[] buff)
    {
        SceneRespone msg = new SceneRespone(buff);
        QWDebug.Log(string.Format("***** MsgType.SCENERESPONE ***** {0} {1} {2}", msg.sceneid, msg.usetime, msg.fishdata.Count));

        bool isInitScene = sceneID == 0;
        sceneID = (int)msg.sceneid;
        // Fish ids in the scene message are passed to the spawner as the dead list.
        List<int> deadFish = new List<int>();
        msg.fishdata.ForEach(i=>
        {
            deadFish.Add((int)i.fishid);
        });
        Spawner.instance.CreateSceneFishs(sceneID, (int)msg.usetime, deadFish);
        // Runs after the fish are spawned so the player list and mySeat are set before shooting is
        // enabled below.
        onRecGame(_gameResonse);
        GameBackground.instance.ChangeBackground(sceneID, (int)msg.usetime, isInitScene);

        SingletonMonoBehavior<ShootManager>.instance.isEnable = true;
        ShootManager.onEvent(ShootMgrTools.EVENT.RESUME);
    }

    void _recSceneState(int id, byte[] buff)
    {
        SceneStateRespone msg = new SceneStateRespone(buff);
        QWDebug.Log(string.Format("***** MsgType.SCENESTATERESPONE ***** {0} {1}", msg.usetime, msg.state));
        Spawner.instance.ChangeScene(sceneID, (int)msg.usetime, (SceneState)(int)msg.state);
    }

    /// <summary>
    /// Applies a shot from any player; an unknown uin makes _getSeat return seat 0, but the bullet
    /// update is skipped for it.
    /// </summary>
    void _recShoot(int id, byte[] buff)
    {
        ShootRespone msg = new ShootRespone(buff);
        bool isCompute = msg.is_compute == 1 ? true : false;
        int bulletId = (int)(msg.order);
        FireMgr.Instance.Shoot(_getSeat(msg.uin),  msg.x/10000f, msg.y/ 10000f, isCompute,msg.uin,bulletId);

        GameUserData user = getUserDataByUin(msg.uin);
        if (user == null)
            return;
        DebugProcess.addLog("_recShoot_recShoot:::::::::" + user.bullet);
        GunData gun = DataManager.instance.getGun(user.gunid);
        if (gun == null)
        {
            QWDebug.Log(LanguageMgr.getValue(150119) + user.gunid);
        }
        else
        {
            // The shooter's balance drops by the gun level and the seat UI is refreshed; an
            // unknown gun id is logged and nothing is deducted.
            user.bullet -= (uint)gun.gunLevel;
            GameWindow.Instance.onPlayerInfoChange(user);
        }
    }

    /// <summary>
    /// Plays the catch with the score from the message and credits that score to the catching
    /// player.
    /// </summary>
    void _recCatchFish(int id, byte[] buff)
    {
        HitFishRespone msg = new HitFishRespone(buff);
        List<FishHitData> catchFishs = msg.fishdata;
        int seat = _getSeat(msg.uin);
        GunData gun = DataManager.instance.getGun((int)msg.gunid);
        TotalScore = (int)msg.score;
        Spawner.instance.CatchFish(seat, catchFishs, gun.gunLevel, false, TotalScore);

        GameUserData user = getUserDataByUin(msg.uin);
        // Rooms with flag 0 add the score to the bullet balance; other rooms add it to the match
        // score.
        if (roomData.roomFlag == 0)
        {
            user.bullet += msg.score;
        }
        else
        {
            user.score += msg.score;
        }
        DebugProcess.addLog("接收捕获鱼:::::::::" + msg.score);
        GameWindow.Instance.onPlayerInfoChange(user);
    }

    void _recLeaveGame(int id, byte[] buff)
    {
        OutGameRespone msg = new OutGameRespone(buff);
        QWDebug.Log("***** MsgType.OUTGAMERESPONE ***** " + msg.uin);
        Debug.LogError("***** MsgType.OUTGAMERESPONE ***** " + msg.uin);

        // Leave messages that arrive with no scene loaded are ignored.
        if (!isInScene())
            return;

        VipNotice.Instance.init();
        if (msg.uin == Global.userInfo.uin)
        {
            SingletonMonoBehavior<ShootManager>.instance.isEnable = false;
            ShootManager.onEvent(ShootMgrTools.EVENT.STOP);
            CoinOverlay.Instance.release();
            // In flag-1 rooms the local player's leave only stops shooting; leaveGame is not
            // called from here.
            if (roomData.roomFlag == 1)
            {
            }
            else
            {
                leaveGame();
                //进行切场操作
                if (bToJoy)
                {
                    Singleton<SceneManager>.instance.reqEnterGame((uint)JoyManager.instance.normalRoomId);
                    bToJoy = false;
                }
            }
        }
        else
        {
            // Another player's leave clears their seat in the UI and removes their record,
            // stopping at the first match.
            for (int i = 0, length = playerData.Count; i < length; ++i)
            {
                if (playerData[i].uin == msg.uin)
                {
                    int seat = _getSeat(playerData[i].uin);
                    GameWindow.Instance.UserLeave(seat);
                    playerData.Remove(playerData[i]);
                    break;
                }
            }
        }
        BombCoinEffect.Instance.hideEffect();
    }

    /// <summary>
    /// Does nothing unless IsInGame; roomData is read here before leaveScene sets it to null, so
    /// leaveScene has to stay after these checks.
    /// </summary>
    public void leaveGame()
    {
        if (!IsInGame)
        {
            return;
        }
        //玩家离线日志
        {
            string uiKey = "D002";
            string stringValue = string.Empty;
            UserOperator.sendOparation(uiKey, stringValue);
        }
        NotifyWindow.instance.hideMessage();
        GameController.Instance.Leave();
        MainApp.Instance.SetGameState(1);

        // Flag-1 rooms return to the PK window and the others to the room window.
        if (roomData.roomFlag != 1)
        {
            HallController.Instance.ChangeWindow(HallSunWin.Room);
        }
        else {
            HallController.Instance.ChangeWindow(HallSunWin.PK);
        }
        if (roomData.roomFlag != 0)
        {
            PvpGameInfoPanel.instance.Show(false);
        }
        // The event fires after leaveScene, so listeners see the reset state.
        leaveScene();
        if (OnLeaveGame != null)//离开游戏
        {
            OnLeaveGame();
        }
    }

    /// <summary>
    /// A joining player replaces any record already on that zero-based seat, or is appended when
    /// the seat is free.
    /// </summary>
    void _recOtherJoinGame(int id, byte[] buff)
    {
        PlayerJoinRespone msg = new PlayerJoinRespone(buff);
        QWDebug.Log(string.Format("***** MsgType.PLAYERJOINRESPONE ***** {0} {1}", msg.uin, msg.seatid));
        
        GameUserData data = new GameUserData();
        data.uin = msg.uin;
        data.name = msg.name;
        data.seatid = msg.seatid - 1;
        data.bullet = msg.bullet;
        data.gunid = (byte)msg.gunid;
        data.score = msg.score;
        DebugProcess.addLog("user.gunid=" + data.gunid + "user.seatid" + data.seatid);
        bool isChange = false;
        for (int i = 0; i < playerData.Count; i++)
        {
            if (playerData[i].seatid == data.seatid)
            {
                playerData[i] = data;
                isChange = true;
                break;
            }
        }
        if (!isChange)
        {
            playerData.Add(data);
        }
        // A positive score is passed to setVipNotice as the level for that seat.
        if (data.score >0)
        {
            VipNotice.Instance.setVipNotice((int)data.seatid, (int)data.score);
        }
        GameWindow.Instance.PlayerEnter((int)data.seatid, true);
    }

    /// <summary>
    /// Overwrites the matching record with the server's bullet, score and gun id, then refreshes
    /// that seat.
    /// </summary>
    void _recPlayerInfoChange(int id, byte[] buff)
    {
        PlayerInfoChangeRespone msg = new PlayerInfoChangeRespone(buff);
        QWDebug.Log(string.Format("***** MsgType.PLAYERINFOCHANGERESPONE ***** {0} {1} {2} {3}",
            msg.uin, msg.bullet, msg.score, msg.gunid));

        // An update for a player not in the list is ignored.
        GameUserData user = getUserDataByUin(msg.uin);
        if (user == null)
            return;
        user.uin = msg.uin;
        user.bullet = msg.bullet;
        user.score = msg.score;
        user.gunid = (byte)msg.gunid;
        DebugProcess.addLog("玩家信息同步:::::::::" + msg.bullet);
        GameWindow.Instance.onPlayerInfoChange(user);
    }

    /// <summary>
    /// Resets all room state; FireMgr.PlayerLeave gets mySeat before it is set to -1, and seats 0
    /// to 3 are cleared in the UI.
    /// </summary>
    public void leaveScene()
    {
        SoundProcess.instance.StopAllFightingSounds();
        isInGame = false;
        playerData.Clear();
        roomData = null;
        sceneID = 0;
        bulletID = 1;
        bulletCount = 0;
        FireMgr.Instance.PlayerLeave(mySeat);
        SeatGuidePanel.instance.hideAllMask();
        for (int i = 0; i < 4; ++i)
        {
            GameWindow.Instance.UserLeave(i);
        }
        mySeat = -1;

        //销毁剩余炮弹和子弹
        if (coinNode == null)
        {
            coinNode = GameManager.instance.goGameScene.transform.Find("Game/Coins");
        }
        // Object.Destroy takes effect at the end of the frame, so childCount stays stable during
        // the loop, and SetActive(false) hides each child right away.
        for (int i = 0; i < coinNode.transform.childCount; ++i)
        {
            coinNode.transform.GetChild(i).gameObject.SetActive(false);
            UnityEngine.Object.Destroy(coinNode.transform.GetChild(i).gameObject);
        }

        if (netNode == null)
        {
            netNode = GameManager.instance.goGameScene.transform.Find("Game/Rockets");
        }
        for (int i = 0; i < netNode.transform.childCount; ++i)
        {
            netNode.transform.GetChild(i).gameObject.SetActive(false);
            UnityEngine.Object.Destroy(netNode.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Returns the zero-based seat for a user id, or 0 when none matches, which cannot be told
    /// apart from the first seat.
    /// </summary>
    int _getSeat(uint uin)
    {
        for (int i = 0; i < playerData.Count; ++i)
        {
            if (playerData[i].uin == uin)
                return (int)playerData[i].seatid;
        }
        return 0;
    }
    /// <summary>
    /// 挑战结束消息处理
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    void _recOutCompetRespone(int id, byte[] buff)
    {
        // Shows the result window with rank, score, time left and cost, then asks for the
        // challenge area's room list again.
        OutCompetRespone competRespone = new OutCompetRespone(buff);
        int rank = (int)competRespone.ranking;
        int score = (int)competRespone.score;
        GameWindow.Instance.showResultWin(score, rank, competRespone.lefttime, competRespone.cost);

        RoomManager.instance.reqRoom(HallManager.instance.challengeArea.area_id);
    }

    /// <summary>
    /// Registered for ids that need no handling, so they are consumed without effect.
    /// </summary>
    void _recNoUseMsg(int id, byte[] buff)
    {
        
    }
    /// <summary>
    /// Challenge broadcasts are shown and counted only inside a scene with game type 0.
    /// </summary>
    void _recCompetBroadcastRespone(int id, byte[] buff)
    {
        CompetBroadcastRespone competBroadcastRespone = new CompetBroadcastRespone(buff);
        uint roomID = competBroadcastRespone.roomid;

        QWDebug.Log("CompetBroadcastRespone " + roomID);
        if (isInScene() && GameWindow.Instance.gameType == 0)
        {
            notifyCount += 1;
            GameNotify.instance.challengeGame(roomID, competBroadcastRespone.data);
        }
    }

    public void reqDesignRoomInfoRequest(uint roomID)
    {
        FishStructs.DesignRoomInfoRequest req = new FishStructs.DesignRoomInfoRequest();
        req.uin = Global.userInfo.uin;
        req.room_id = roomID;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// Copies every field of the response into chRoomData and opens the room info panel with it.
    /// </summary>
    void _recDesignRoomInfoRespone(int id, byte[] buff)
    {
        DesignRoomInfoRespone infoRespone = new DesignRoomInfoRespone(buff);
        if (chRoomData == null)
        {
            chRoomData = new RoomListData();
        }
        chRoomData.room_id = infoRespone.room_id;
        chRoomData.room_name = infoRespone.room_name;
        chRoomData.room_flag = infoRespone.room_flag;
        chRoomData.online_numbers = infoRespone.online_numbers;
        chRoomData.mincoin = infoRespone.mincoin;
        chRoomData.gunlist = infoRespone.gunlist;
        chRoomData.chage_count = infoRespone.chage_count;
        chRoomData.maxchage_count = infoRespone.maxchage_count;
        chRoomData.openflag = infoRespone.openflag;
        chRoomData.lefttime = infoRespone.lefttime;
        chRoomData.endtime = infoRespone.endtime;
        chRoomData.nexttime = infoRespone.nexttime;
        chRoomData.staytime = infoRespone.staytime;
        chRoomData.cur_cost = infoRespone.cur_cost;
        chRoomData.cur_score = infoRespone.cur_score;
        chRoomData.user_score = infoRespone.user_score;
        chRoomData.user_ranking = infoRespone.user_ranking;
        RoomInfoWin.instance.showPanel(true);
        RoomInfoWin.instance.updateRoonInfo(chRoomData);
     }
    //焦点丢失，进行对于场景进行同步处理
    public void OnApplicationFocus(bool isFocus)
    {
        // Losing focus inside a scene requests a scene resync for the current room and seat, and
        // regaining focus clears the background flag.
        if (Singleton<SceneManager>.instance.isInScene() && !isFocus)
        {
            Singleton<SyncSceneManager>.instance.requestSyncScene((uint)roomData.roomID, (uint)GameWindow.Instance.PlayerSeat);
            InBackground = true;
        }
        if (InBackground && isFocus)
        {
            InBackground = false;
        }
    }
    /// <summary>
    /// Guide step is an integer, so the range test matches step 2 only.
    /// </summary>
    private void setGuide()
    {
        int step = PlayerPrefs.GetInt("step", 0);
        if (step >= 2 && step < 3)
        {
            GameObject seatNode = GameWindow.Instance.GetPlayerSeat((uint)Singleton<SceneManager>.instance.mySeat);
            GameObject go = seatNode.transform.FindChild("GunChangeButton/Add").gameObject;
            // The marker position is the button's local position plus its seat node's, placing it
            // in the seat's parent space.
            Vector3 pos = go.transform.localPosition + seatNode.transform.localPosition;

            NewerGuide.instance.setGuide(pos, new Vector3(-280, -120, 0), Vector3.zero, LanguageMgr.getValue(130372), 3, newerGuide, go);
        }
    }
    /// <summary>
    /// Guide callback that raises the gun one level.
    /// </summary>
    public void newerGuide()
    {
        GameWindow.Instance.changeGun(1);
    }

    /// <summary>
    /// 根据uin清除炮弹
    /// </summary>
    /// <param name="uin"></param>
    public void clearBulletsByUin(uint uin)
    {
        // Destroys the rockets that belong to the given user; children without a Rocket component
        // are skipped.
        if (netNode == null)
        {
            netNode = GameManager.instance.goGameScene.transform.Find("Game/Rockets");
        }
        for (int i = 0; i < netNode.transform.childCount; ++i)
        {
            GameObject rocketObj = netNode.transform.GetChild(i).gameObject;
            Rocket rocketScript = rocketObj.GetComponent<Rocket>();
            if (rocketScript == null)
            {
                continue;
            }
            if (rocketScript.playerUIN == uin)
            {
                UnityEngine.Object.Destroy(rocketObj);
            }           
        }
    }

    /// <summary>
    /// 根据uin获取当前炮弹列表
    /// </summary>
    /// <param name="uin"></param>
    /// <returns></returns>
    public List<Rocket> getBulletsByUin(uint uin)
    {
        // Collects the Rocket components of the given user's live rockets in child order, giving
        // an empty list when there are none.
        if (netNode == null)
        {
            netNode = GameManager.instance.goGameScene.transform.Find("Game/Rockets");
        }
        List<Rocket> bullets = new List<Rocket>();
        for (int i = 0; i < netNode.transform.childCount; ++i)
        {
            GameObject rocketObj = netNode.transform.GetChild(i).gameObject;
            Rocket rocketScript = rocketObj.GetComponent<Rocket>();
            if (rocketScript == null)
            {
                continue;
            }
            if (rocketScript.playerUIN == uin)
            {
                bullets.Add(rocketScript);
            }
        }
        return bullets;
    }
}
