/*
 * Spawns and tracks the fish of a scene. CreateSceneFishs builds a FishObject for every fish in
 * the scene's shoals, keyed by a packed shoal/formation/index id and marked dead if the server
 * listed it; ChangeScene then sets the state, start time and shoal schedule. FixedUpdate releases
 * each shoal once its delay has passed, and _creatShoal places its fish on their paths at 0.1 s
 * spacing, with a catch-up coroutine for shoals already due when joining mid-scene. _mapFish is
 * the shared record that catching, per-seat locking and the bomb target queries read, and dying
 * fish are removed from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;

public enum SceneState : int
{
    SceneState_Null,                             //空
    SceneState_Ready,                       //过场景
    SceneState_Run,                           //场景运行
}

public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Delay before a caught ordinary fish is recycled; bombs and the special types use their own
    /// fixed delays in CatchFish.
    /// </summary>
    public float FishDiedTime = 1.2f;

    public static Spawner instance;
    public Transform fishParent;

    /// <summary>
    /// Seat number to the FishObject that seat has locked, maintained by LockFish and read by
    /// _lockFish for the local seat.
    /// </summary>
    private Hashtable _lockedfishlist = new Hashtable();

    /// <summary>
    /// Packed fish id to FishObject for every fish of the current scene, spawned or not; entries go
    /// away in FishRemoveFromMap and _clearFishMap.
    /// </summary>
    public Dictionary<int, FishObject> _mapFish = new Dictionary<int, FishObject>();
    public Dictionary<int, FishObject> _tempMapFish = new Dictionary<int, FishObject>();

    private SceneState _sceneState = SceneState.SceneState_Run;

    //节奏掌握
    private List<ShoalData> _sceneShoal = new List<ShoalData>();

    float _sceneStartTime = 0;
    /// <summary>
    /// Seconds of the scene already elapsed when it was entered, from the millisecond passtime
    /// given to ChangeScene; 0 when entered from the start.
    /// </summary>
    float _scenePassTime = 0;

    bool _bCanProduceFish = false;

    private float _currentscenetime = 0;

    private int _sceneID;

    /// <summary>
    /// Path progress per second given to every fish, existing and newly placed, once the scene
    /// nears its end.
    /// </summary>
    float _speedup = 0.3f;          //加速

    bool _isNearEnd = false;
    int _sceneShoalCount;
    int index = 0;

    [HideInInspector]
    public Vector3 typeBombPos = Vector3.zero;

    [HideInInspector]
    public List<GameObject> TypeBombFishList = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    public float SceneStartTime
    {
        get { return _sceneStartTime; }
    }

    void FixedUpdate()
    {
        // Nothing is produced with no schedule loaded, or after leaveScene or a Null ChangeScene
        // has switched production off.
        if (_sceneShoal.Count == 0 || !_bCanProduceFish)
            return;

        if (_sceneState == SceneState.SceneState_Null || _sceneState == SceneState.SceneState_Ready)
        {
            return;
        }


        if (_sceneState == SceneState.SceneState_Run)
        {
            // Example: ChangeScene at fixedTime 100 with passtime 5000 sets _sceneStartTime to 95,
            // so at fixedTime 110 the scene time is 15 s.
            _currentscenetime = Time.fixedTime - _sceneStartTime;

            SceneData sceneData = DataManager.instance.getScene(_sceneID);
            // From Global.nearSceneEndTime before sceneData.time on, pauseAutoAttack is scheduled
            // one second later from every fixed step, while the speed-up runs only on the first
            // one because of _isNearEnd.
            if (_currentscenetime > sceneData.time - Global.nearSceneEndTime)
            {
                Invoke("pauseAutoAttack", 1f);

                if (!_isNearEnd)
                {
                    _changeSpeed();
                }

                _isNearEnd = true;
            }

            _sceneShoalCount = _sceneShoal.Count;

            for (index = 0; index < _sceneShoalCount; ++index)
            {
                // Shoals whose delay is at or below a non-zero _scenePassTime are skipped here
                // because the catch-up coroutine from CreateSceneFishs releases them.
                if (_currentscenetime >= _sceneShoal[index].delay && !_sceneShoal[index].bCreate && (_sceneShoal[index].delay > _scenePassTime || _scenePassTime == 0))
                {
                    // The flag is set before the coroutine starts so neither this loop nor the
                    // catch-up coroutine releases the shoal twice.
                    _sceneShoal[index].bCreate = true;
                    _createScene(_sceneShoal[index], 0f, Time.time);
                }
            }
        }
    }

    private void pauseAutoAttack()
    {
        ShootManager.onEvent(ShootMgrTools.EVENT.PAUSE_AUTO, null);
    }

    private void resumeAutoAttack()
    {
        ShootManager.onEvent(ShootMgrTools.EVENT.RESUME_AUTO, null);
    }

    /// <summary>
    /// Only created, living fish have an object to give back to the pool; the map and all seat
    /// locks are then dropped.
    /// </summary>
    void _clearFishMap()
    {
        foreach (FishObject fish in _mapFish.Values)
        {
            if (!fish.Dead && fish.Created)
                ResourceManager.recycle(fish.FishObj);
        }
        _mapFish.Clear();
        _lockedfishlist.Clear();
    }

    public void leaveScene()
    {
        _isNearEnd = false;
        _bCanProduceFish = false;
        _sceneID = 0;
        // Stops pending shoal coroutines so no fish are placed after leaving.
        StopAllCoroutines();
        _clearFishMap();
    }

    /// <summary>
    /// Null freezes every live fish and stops production; Run restarts them, turns production on
    /// and back-dates the start time by passtime; Ready changes neither.
    /// </summary>
    public void ChangeScene(int sceneid, int passtime, SceneState state, bool bSyncScene = false)
    {
        _sceneState = state;
        if (_sceneState == SceneState.SceneState_Null)
        {
            _pauseScene();
            _bCanProduceFish = false;
        }
        else if (_sceneState == SceneState.SceneState_Run)
        {
            _runScene();
            _bCanProduceFish = true;

            _scenePassTime = passtime / 1000f;
            _sceneStartTime = Time.fixedTime - _scenePassTime;
        }



        // The schedule is reloaded and every bCreate reset on a first load, a start from zero or a
        // forced sync; otherwise the existing flags stop already released shoals from being
        // released again.
        if (_sceneID == 0 || passtime == 0 || bSyncScene)           //第一次加载
        {
            _isNearEnd = false;
            _sceneShoal = DataManager.instance.getShoal(sceneid);
            foreach (ShoalData shoal in _sceneShoal)
            {
                shoal.bCreate = false;
            }
        }
        _sceneID = sceneid;
        // Auto-fire resumes three seconds after any scene change, undoing the pause set near the
        // previous scene's end.
        Invoke("resumeAutoAttack", 3f);
    }

    /// <summary>
    /// Must run before shoals are released, because _creatShoal skips every id that is not in
    /// _mapFish.
    /// </summary>
    public void CreateSceneFishs(int sceneid, int passtime, List<Int32> listDeadFishs)
    {
        _clearFishMap();

        List<ShoalData> shoalList = DataManager.instance.getShoal(sceneid);
        if (shoalList == null)
        {
            DebugProcess.addError("CreatSceneFish Error, scene is null, scene id = " + sceneid);
            return;
        }

        int shoalCount = shoalList.Count;
        int iFormationID = 0;
        int iFormationCount = 0;

        for (int i = 0; i < shoalCount; ++i)
        {
            List<int> formationList = shoalList[i].formation;

            iFormationCount = formationList.Count;

            for (int j = 0; j < iFormationCount; ++j)
            {
                List<FormationData> fishList = DataManager.instance.getFormation(formationList[j]);
                if (fishList == null)
                {
                    DebugProcess.addError("formation error:" + formationList[j]);
                    continue;
                }

                int iFishCount = fishList.Count;

                //设置正式鱼池鱼的死活状态
                for (int k = 0; k < iFishCount; ++k)
                {
                    FormationData formation = fishList[k];
                    // Packed id: shoal in the bits from 20 up, formation from bit 8, index below.
                    // Example: shoal 3, formation 17, index 5 gives 3145728 + 4352 + 5 = 3150085.
                    // _creatShoal builds the same key, so both formulas must stay identical.
                    int iShoalID = shoalList[i].shoalID << 20 |
                        formationList[j] << 8 |
                        formation.index;

                    bool bDead = false;
                    // Each fish is checked against the whole dead list; a listed fish still gets a
                    // map entry, but _creatShoal skips it.
                    if (listDeadFishs.Count > 0)
                        foreach (int temp in listDeadFishs)
                        {
                            if (iShoalID == temp)
                            {
                                bDead = true;
                                break;
                            }
                        }

                    if (formation.fishTypeID >= 500000)
                    {
                        UnityEngine.Debug.Log("禮券————————————————");
                    }

                    FishObject fish = new FishObject(iShoalID);
                    fish.TypeID = formation.fishTypeID;

                    FishData fishdata = DataManager.instance.getFish(formation.fishTypeID);
                    fish.DynScore = false;
                    fish.Score = fishdata.score;
                    fish.Dead = bDead;
                    fish.Parent = fishParent;

                    _mapFish[iShoalID] = fish;
                    _tempMapFish[iShoalID] = fish;
                }
            }
        }

        // With a non-zero passtime the shoals already due are released by the catch-up coroutine;
        // otherwise FixedUpdate releases them all.
        if (passtime != 0)
        {
            StartCoroutine(_createScene(passtime / 1000f));
        }
    }

    /// <summary>
    /// After 0.1 s, releases every unreleased shoal whose delay is within _scenePassTime, the value
    /// ChangeScene set; the passtime argument is only passed on to offset the fish along their
    /// paths.
    /// </summary>
    IEnumerator _createScene(float passtime)
    {
        yield return new WaitForSeconds(0.1f);

        int count = _sceneShoal.Count;
        for (int i = 0; i < count; ++i)
        {
            if (_scenePassTime >= _sceneShoal[i].delay && !_sceneShoal[i].bCreate)
            {
                _sceneShoal[i].bCreate = true;

                _createScene(_sceneShoal[i], passtime, Time.time);
            }
        }
    }

    void _createScene(ShoalData shoal, float passtime, float creattime)
    {
        StartCoroutine(_creatShoal(shoal, passtime, creattime));
    }

    /// <summary>
    /// Places the living fish of one shoal on their paths, one every 0.1 s. A fish that is skipped
    /// yields no wait, so the next one follows at once.
    /// </summary>
    IEnumerator _creatShoal(ShoalData shoal, float passTime, float creatTime)
    {
        for (int i = 0; i < shoal.formation.Count; ++i)
        {
            int formationID = shoal.formation[i];
            List<FormationData> fishList = DataManager.instance.getFormation(formationID);

            if (fishList == null)
                continue;

            for (int j = 0; j < fishList.Count; ++j)
            {
                float perSpeed = shoal.perSpeed;
                if (_isNearEnd)
                {
                    perSpeed = _speedup;
                }

                FormationData formation = fishList[j];
                if (formation == null)
                {
                    continue;
                }

                float percent = formation.per;
                // Progress on the path is the start percent plus elapsed time times speed.
                // Example: per 0.1 and perSpeed 0.02, running for 1 s after joining with passTime
                // 20 and shoal delay 5, gives 1 + 15 = 16 s and so percent 0.42.
                float createPassTime = Time.time - creatTime;                
                if (passTime != 0)
                {
                    createPassTime += passTime - shoal.delay;
                }

                percent += createPassTime * perSpeed;

                // A fish whose percent falls outside 0 up to below 1 is not placed.
                if (percent < 0 || percent >= 1)
                {
                    continue;
                }
                int id = shoal.shoalID << 20 |
                    formationID << 8 |
                    formation.index;

                if (!_mapFish.ContainsKey(id))
                {
                    print(" =====  This key is not  exist  ======= ");
                    continue;
                }
                FishObject fishobj = _mapFish[id];
                if (fishobj == null || fishobj.Dead)
                {
                    continue;
                }

                // CreatObj may leave the fish uncreated, hence the second check.
                if (!fishobj.Created)
                {
                    fishobj.CreatObj();
                }

                if (!fishobj.Created)
                    continue;

                GameObject obj = fishobj.FishObj;
                FishMoving fishmove = obj.GetComponent<FishMoving>();

                fishmove.Init(perSpeed, formation.pathID, percent, _sceneState);

                if (formation.moveType == 1)
                {
                    fishmove.InitAdd(formation.moveType, formation.radius,
                        formation.r_velocity, formation.angular, formation.a_velocity);
                }

                // Null places the fish frozen and Run places it moving; Ready makes neither call.
                if (_sceneState == SceneState.SceneState_Null)
                {
                    fishmove.ChangeReadyState(false);
                }
                else if (_sceneState == SceneState.SceneState_Run)
                {
                    fishmove.ChangeReadyState(true);
                }

                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Freezes every created, living fish; used when ChangeScene enters Null.
    /// </summary>
    void _pauseScene()
    {
        foreach (FishObject fishobj in _mapFish.Values)
        {
            if (fishobj == null)
                continue;

            if (!fishobj.Created)
                continue;

            if (fishobj.Dead)
                continue;

            GameObject obj = fishobj.FishObj;
            FishMoving fishmove = obj.GetComponent<FishMoving>();
            fishmove.ChangeReadyState(false);
        }
    }

    /// <summary>
    /// Counterpart of _pauseScene: every created, living fish is set moving again.
    /// </summary>
    void _runScene()
    {
        List<FishObject> lsFishObject = new List<FishObject>(_mapFish.Values);
        int iCount = lsFishObject.Count;
        for (int i = 0; i < iCount; ++i)
        {
            if (lsFishObject[i] == null)
                continue;
            if (!lsFishObject[i].Created)
                continue;

            if (lsFishObject[i].Dead)
                continue;

            GameObject obj = lsFishObject[i].FishObj;
            FishMoving fishmove = obj.GetComponent<FishMoving>();
            fishmove.ChangeReadyState(true);
        }
    }


    /// <summary>
    /// Returns a screen point for obj: x and y are moved 0.2 units toward 0 when this Spawner's own
    /// object has a Collider, and stay at 0 otherwise, with z kept.
    /// </summary>
    Vector3 _trimPos(GameObject obj)
    {
        Vector3 pos = obj.transform.position;

        GameObject body = obj.transform.Find("body").gameObject; //collider在body上

        if (body == null)
            body = obj;

        float posx = 0;
        float posy = 0;

        if (GetComponent<Collider>() != null)
        {
            float w = 0.2f;
            if (pos.x < 0)
            {
                posx = pos.x + w;
            }
            else
            {
                posx = pos.x - w;
            }

            if (pos.y < 0)
            {
                posy = pos.y + w;
            }
            else
            {
                posy = pos.y - w;
            }
        }



        Vector3 realpos = Camera.main.WorldToScreenPoint(new Vector3(posx, posy, pos.z));

        return realpos;
    }

    /// <summary>
    /// Any fish leaving the screen makes the local seat pick a lock target again.
    /// </summary>
    public void FishOutScreen(GameObject fish)
    {
        if (fish == null)
            return;

        _lockFish();
    }

    /// <summary>
    /// This public path recycles after 1 s whatever the fish type.
    /// </summary>
    public void FishDied(GameObject fish)
    {
        if (fish == null)
            return;

        FishRemoveFromMap(fish);
        ResourceManager.recycle(fish, 1.0f);
    }

    /// <summary>
    /// Mobile fish are destroyed outright; every other type goes back to the pool after delay.
    /// </summary>
    void FishDied(GameObject fish, int type, float delay)
    {
        if (fish == null)
            return;

        FishRemoveFromMap(fish);
        if (type == (int)FISH_TYPE.MOBILEFISH)
        {
            Destroy(fish, delay);
        }
        else
        {

            ResourceManager.recycle(fish, delay);
        }
    }

    /// <summary>
    /// Looks the fish up by Fish.InstanceID(), which has to equal the packed map key; an object not
    /// in the map is handed to GameBackground as a hall fish. Clearing Created makes later lookups
    /// skip it.
    /// </summary>
    public void FishRemoveFromMap(GameObject obj)
    {
        Fish fish = obj.GetComponent<Fish>();

        if (_mapFish.ContainsKey(fish.InstanceID()))
        {
            FishObject fishobj = _mapFish[fish.InstanceID()];
            if (fishobj.Lock)
            {
                fishobj.Lock = false;
            }
            fishobj.Created = false;
            _mapFish.Remove(fish.InstanceID());
        }
        else 
        {
            GameBackground.instance.removeHallFish(obj);
        }
    }

    /// <summary>
    /// Updates both the stored score and, when spawned, the score on the Fish component; unknown
    /// ids are ignored.
    /// </summary>
    public void DynScoreFishChange(int iFishID, int iScore)
    {
        if (_mapFish.ContainsKey(iFishID))
        {
            FishObject fishobj = _mapFish[iFishID];

            fishobj.Score = iScore;
            GameObject fish = fishobj.FishObj;
            if (fish != null)
            {
                Fish temp = fish.GetComponent<Fish>();
                temp.Score = iScore;
            }
        }
    }

    /// <summary>
    /// A fish entry without a created object is skipped; later fish in the list are still
    /// handled.
    /// </summary>
    public void CatchFish(int iSeatNo, List<FishStructs.FishHitData> iFishIDList, int rm, bool isBlast, int TotalScore = 0)
    {
        // With no gun for the seat nothing is shown or removed.
        GameObject gun = FireMgr.Instance.GetGun(iSeatNo);
        if (gun == null)
        {
            return;
        }
        int iFishIDListCount = iFishIDList.Count;
        if (iFishIDListCount > 10)
        {
            DebugProcess.addLog("Catch Fish count:" + iFishIDListCount);
        }

        for (int i = 0; i < iFishIDListCount; ++i)
        {
            FishObject fishObject;

            if (_mapFish.TryGetValue((int)iFishIDList[i].fishid, out fishObject))
            {
                if (!fishObject.Created)
                {
                    continue;
                }

                GameObject fishObj = fishObject.FishObj;
                Fish fish = fishObj.GetComponent<Fish>();

                // Fish whose Fish component already reports IsDead are skipped.
                if (fish != null && !fish.IsDead())
                {
                    int typeid = fishObject.TypeID;

                    FishData fishdata = DataManager.instance.getFish(typeid);

                    if (fishdata.type == (int)FISH_TYPE.FISH || fishdata.type == (int)FISH_TYPE.BOSS || fishdata.type == (int)FISH_TYPE.BOMBFISH)
                    {
                        // Coin burst for large or special catches. Example: score 600 with rm 10
                        // gives 60, which reaches 30; score 200 would give 20 and need one of the
                        // other conditions.
                        if (iFishIDList[i].score / rm >= 30 || isBlast || fishObject.DynScore || fishdata.source != typeid)
                        {
                            BombCoinEffect.Instance.BombEffect(gun, (int)iFishIDList[i].score);
                        }

                        // The last argument is the multiple, the score divided by rm.
                        fish.Hurt(gun, rm, isBlast, (int)iFishIDList[i].score / rm);
                        if (fishdata.type == (int)FISH_TYPE.BOMBFISH)
                        {
                            // Bombs stay four seconds before they go, longer than any other type
                            // here.
                            FishDied(fishObj, fishdata.type, 4f);
                            DebugProcess.addLog("Catch Bomb");
                        }
                        else
                        {
                            FishDied(fishObj, fishdata.type, FishDiedTime);
                        }

                        // The full-screen bomb effect with TotalScore plays only for the local
                        // player's own bomb.
                        bool bIsMe = iSeatNo == SceneManager.instance.mySeat ? true : false;
                        //是自己打的炸弹
                        if (fishdata.type == (int)FISH_TYPE.BOMBFISH && bIsMe == true)
                        {
                            BombCoinEffect.Instance.ScreenBombEffect(gun, TotalScore, Vector3.zero);
                        }
                    }
                    else if (fishdata.type == (int)FISH_TYPE.DOUBLING)
                    {
                        // Stored in the public typeBombPos before the fish is removed.
                        typeBombPos = fishObj.transform.position;//type bomb fish position

                        fish.Hurt(gun, rm, isBlast, 0);
                        FishDied(fishObj, fishdata.type, 2.5f);
                    }
                    else if (fishdata.type == (int)FISH_TYPE.COVERALLBOMB)
                    {
                        fish.Hurt(gun, rm, isBlast, 0);
                        FishDied(fishObj, fishdata.type, 2.5f);
                    }
                    else if (fishdata.type == (int)FISH_TYPE.MOBILEFISH)
                    {
                        fish.Hurt(gun, rm, isBlast, 0);
                        if (SceneManager.instance.mySeat == iSeatNo)
                        {
                            GameNotify.instance.showMobileChargeNotify(rm, fishdata.dynscore);
                        }
                        FishDied(fishObj, fishdata.type, 1.5f);
                    }
                }
            }
        }

        // The coin total overlay appears only for a positive TotalScore, after every fish in the
        // list has been handled.
        if (TotalScore <= 0)
        {
            return;
        }

        CoinOverlay.Instance.setCoinOverlay(gun, TotalScore, rm);
    }

    /// <summary>
    /// Returns null when the triggering fish is missing, uncreated or dead. Otherwise lists the ids
    /// of all visible fish whose TypeID is among the trigger's fishdata.target, the trigger
    /// included if its own type matches, and fills TypeBombFishList with their objects in the same
    /// order.
    /// </summary>
    public List<int> getTypeBombFish(int fishID)
    {
        TypeBombFishList.Clear();

        if (!_mapFish.ContainsKey(fishID))
        {
            return null;
        }

        FishObject fishObject = _mapFish[fishID];

        if (!fishObject.Created)
        {
            return null;
        }

        Fish fish = fishObject.FishObj.GetComponent<Fish>();

        if (fish == null || fish.IsDead())
        {
            return null;
        }

        int typeid = fishObject.TypeID;

        FishData fishdata = DataManager.instance.getFish(typeid);

        List<int> fishList = new List<int>();

        List<FishObject> fishStates = new List<FishObject>(_mapFish.Values);
        int fishStatesCount = fishStates.Count;
        for (int i = 0; i < fishStatesCount; ++i)
        {
            //find all fish within map

            if (fishStates[i] == null)
                continue;

            GameObject objBoomFish = fishStates[i].FishObj;
            if (objBoomFish == null)
                continue;

            bool isInView = isInVisble(objBoomFish);
            if (isInView)
            {
                //take bomb fish type into consider
                foreach (int bombFishTypeID in fishdata.target)
                {
                    //compare with the fish of map and bomb fish
                    if (fishStates[i].TypeID == bombFishTypeID)
                    {
                        TypeBombFishList.Add(objBoomFish);
                        Fish temp = objBoomFish.GetComponent<Fish>();
                        fishList.Add(temp.InstanceID());
                    }
                }
            }
        }

        return fishList;
    }

    /// <summary>
    /// Sets the moving speed of every created fish to _speedup; called once as the scene nears its
    /// end.
    /// </summary>
    public void _changeSpeed()
    {
        List<FishObject> fishStates = new List<FishObject>(_mapFish.Values);
        int fishStatesCount = fishStates.Count;
        for (int i = 0; i < fishStatesCount; ++i)
        {
            if (fishStates[i] == null)
                continue;

            if (!fishStates[i].Created)
                continue;

            GameObject obj = fishStates[i].FishObj;
            if (obj != null)
            {
                FishMoving fishmove = obj.GetComponent<FishMoving>();
                if (fishmove != null)
                {
                    fishmove.speed = _speedup;
                }
            }
        }
    }

    public FishObject GetFishobjectByID(int id)
    {
        if (_mapFish.ContainsKey(id))
        {
            FishObject fishobject = _mapFish[id];
            return fishobject;
        }
        return null;
    }

    /// <summary>
    /// Chooses the local seat's lock target and sets its Lock flag. Both passes keep the last match
    /// in map order, not the highest score.
    /// </summary>
    private void _lockFish()
    {
        GameObject shoalobj;
        FishObject lockfish = null;
        int myseatno = Singleton<SceneManager>.instance.mySeat;
        FishObject lockedfishobject = null;
        if (_lockedfishlist.ContainsKey(myseatno))
        {
            lockedfishobject = _lockedfishlist[myseatno] as FishObject;
        }

        int lockedscore = 0;
        // Example: with a locked fish worth 200 the first pass looks for visible fish worth 30 to
        // 199; with no lock, or one worth 30 or less, the upper bound is 1000.
        int minornearscore = 29;
        int lock_score_condi = 1000;

        if (lockedfishobject != null)
        {
            lockedscore = lockedfishobject.Score;
            if (lockedscore > 30)
                lock_score_condi = lockedscore;
        }

        List<FishObject> fishStates = new List<FishObject>(_mapFish.Values);
        int fishStatesCount = fishStates.Count;
        for (int i = 0; i < fishStatesCount; ++i)
        {
            if (!fishStates[i].Created)
            {
                continue;
            }

            int curscore = fishStates[i].Score;
            if (curscore < lock_score_condi && curscore > minornearscore)
            {
                shoalobj = fishStates[i].FishObj;

                Fish fish = shoalobj.GetComponent<Fish>();

                bool isInView = isInVisble(shoalobj);

                if (isInView)
                {
                    lockfish = fishStates[i];
                }
            }
        }
        
        // The second pass drops the upper bound and takes any visible created fish worth more than
        // 29.
        if (lockfish == null)
        {
            //当前范围内没有比上一条鱼大的鱼，则继续找离屏幕最近的鱼
            minornearscore = 29;
            for (int i = 0; i < fishStatesCount; ++i)
            {
                if (!fishStates[i].Created)
                {
                    continue;
                }

                int curscore = fishStates[i].Score;
                if (curscore > minornearscore)
                {
                    shoalobj = fishStates[i].FishObj;


                    Vector3 pos = _trimPos(shoalobj);

                    Fish fish = shoalobj.GetComponent<Fish>();

                    bool isInView = isInVisble(shoalobj);

                    if (fish != null && isInView)
                    {
                        lockfish = fishStates[i];
                    }
                }
            }
        }


        // The previous target always loses its flag and gets it back only through the fallback
        // below.
        if (lockedfishobject != null)
        {
            lockedfishobject.Lock = false;
        }

        if (lockfish == null) //若没有鱼则继续考虑上次锁定的鱼
        {
            // Returns without any lock when the previous target is no longer in _mapFish.
            if (!_mapFish.ContainsValue(lockedfishobject))
            {
                return;
            }

            shoalobj = lockedfishobject.FishObj;
            Fish fish = shoalobj.GetComponent<Fish>();

            bool isInView = isInVisble(shoalobj);

            if (fish != null && isInView)
            {
                lockfish = lockedfishobject;
            }
        }

        if (lockfish != null)
            lockfish.Lock = true;
    }

    /// <summary>
    /// Clears Lock on created fish only; _lockedfishlist is left as it is.
    /// </summary>
    public void LockFishCancel()
    {
        List<FishObject> fishStates = new List<FishObject>(_mapFish.Values);
        int fishStatesCount = fishStates.Count;

        for (int i = 0; i < fishStatesCount; ++i)
        {
            if (!fishStates[i].Created)
            {
                continue;
            }
            fishStates[i].Lock = false;
        }
    }

    /// <summary>
    /// A non-zero id locks that fish for the seat, first cancelling the seat's previous lock on its
    /// object; 0 releases the seat's lock.
    /// </summary>
    public void LockFish(int iseat, int iFishID)
    {
        if (iFishID != 0)
        {
            if (!_mapFish.ContainsKey(iFishID))
            {
                return;
            }

            FishObject fishObj = _mapFish[iFishID];
            fishObj.Lock = true;

            if (_lockedfishlist.ContainsKey(iseat))
            {
                FishObject lastfishobj = _lockedfishlist[iseat] as FishObject;

                GameObject lastobj = lastfishobj.FishObj;
                if (lastobj != null)
                {
                    lastobj.GetComponent<Fish>().LockFishCancel(iseat);
                }

                _lockedfishlist.Remove(iseat);
            }

            _lockedfishlist.Add(iseat, fishObj);
            GameObject obj = fishObj.FishObj;
            Fish fish = obj.GetComponent<Fish>();

            fish.LockFish(iseat);
        }
        else
        {
            // The Hashtable indexer yields null for a seat with no lock, which ends the call.
            FishObject fishObj1 = _lockedfishlist[iseat] as FishObject;
            if (fishObj1 == null)
                return;
            GameObject obj1 = fishObj1.FishObj;

            if (obj1 != null)
            {
                obj1.GetComponent<Fish>().LockFishCancel(iseat);
            }

            _lockedfishlist.Remove(iseat);
        }
    }

    /// <summary>
    /// Like getTypeBombFish but with no type filter: ids of every visible fish, the trigger
    /// included, or null for an invalid trigger.
    /// </summary>
    public List<int> getAllScreenBombFish(int fishID)
    {
        List<int> fishList = new List<int>();

        if (!_mapFish.ContainsKey(fishID))
        {
            return null;
        }

        FishObject fishObject = _mapFish[fishID];

        if (!fishObject.Created)
        {
            return null;
        }

        Fish fish = fishObject.FishObj.GetComponent<Fish>();
        if (fish == null || fish.IsDead())
        {
            return null;
        }

        List<FishObject> fishStates = new List<FishObject>(_mapFish.Values);
        int fishStatesCount = fishStates.Count;

        for (int i = 0; i < fishStatesCount; ++i)
        {
            if (fishStates[i] == null)
                continue;

            GameObject obj = fishStates[i].FishObj;
            if (obj == null)
                continue;

            Fish temp = obj.GetComponent<Fish>();
            if (temp != null)
            {
                bool isInView = isInVisble(obj);
                if (isInView)
                {
                    fishList.Add(temp.InstanceID());
                }

            }
        }
        return fishList;
    }

    /// <summary>
    /// Visibility comes from the Renderer on the "body" child, which Unity reports as true while
    /// any camera renders it.
    /// </summary>
    bool isInVisble(GameObject obj)
    {
        bool subinview = obj.transform.Find("body").GetComponent<Renderer>().isVisible;
        if (subinview)
        {
            return true;
        }

        return false;
    }

}
