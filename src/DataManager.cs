/*
 * Loads JSON configuration tables on demand and serves lookups over them. Most getters check
 * whether their backing collection is empty, fetch the text through getAsset, run the matching
 * _load method, then read; a missing key gives null. Several loaders fill side lists or counters
 * in the same pass (activity categories, athletic rooms, task styles), so those are only populated
 * once the main table has been loaded. Scene shoals depend on scenes already being in _tableScene.
 * The parse helpers turn an empty cell into zero and split multi-value cells on ';'.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class DataManager : Singleton<DataManager>
{
	/// <summary>
	/// Keyed by FishTypeID; a later row with the same ID replaces an earlier one.
	/// </summary>
	private Dictionary<int, FishData> _tableFish = new Dictionary<int, FishData>();
	private Dictionary<int, PathData> _tablePath = new Dictionary<int, PathData>();
	/// <summary>
	/// Rows grouped by FormationID in file order; getFormationFish searches a group by
	/// FormationIndex.
	/// </summary>
	private Dictionary<int, List<FormationData>> _tableFormation = new Dictionary<int, List<FormationData>>();
	private Dictionary<int, SceneData> _tableScene = new Dictionary<int, SceneData>();
	private Dictionary<int, RewardData> _tableReward = new Dictionary<int, RewardData>();
	private Dictionary<int, TaskData> _tableTask = new Dictionary<int, TaskData>();
	/// <summary>
	/// Only tasks whose STYLE is 3, filled by the same _loadTask pass as _tableTask.
	/// </summary>
	private List<TaskData> _activityTaskList = new List<TaskData>();
	/// <summary>
	/// Every task row in file order, so a repeated TASK_ID appears here more than once while
	/// _tableTask keeps only the last.
	/// </summary>
	public List<TaskData> taskList = new List<TaskData>();
	private Dictionary<int, GunData> _tableGun = new Dictionary<int, GunData>();
	private Dictionary<uint, ItemData> _tableItem = new Dictionary<uint, ItemData>();
	/// <summary>
	/// Keyed by ACT_KEY; _loadActivity keeps the first row for each key rather than the last.
	/// </summary>
	private Dictionary<uint, ActivityData> _tableActivity = new Dictionary<uint, ActivityData>();

	/// <summary>
	/// The five lists below split activity rows by ACT_TYPEID (1 daily, 2 online, 3 sharp-time, 5
	/// serial check-in, 6 total check-in) and receive every row of that type, including repeated
	/// keys.
	/// </summary>
	private List<ActivityData> onlineGiftList = new List<ActivityData>();
	private List<ActivityData> serialCheckInList = new List<ActivityData>();
	private List<ActivityData> totalCheckInList = new List<ActivityData>();
	private List<ActivityData> sharpTimeGiftList = new List<ActivityData>();
	private List<ActivityData> dailyGiftList = new List<ActivityData>();
	private Dictionary<int, RoomData> _tableRoom = new Dictionary<int, RoomData>();
	/// <summary>
	/// Room rows in file order; getRoomList tests this list for emptiness while getRoom tests
	/// _tableRoom.
	/// </summary>
	private List<RoomData> _roomList = new List<RoomData>();
	private Dictionary<int, RechargeData> _tableRecharge = new Dictionary<int, RechargeData>();
	/// <summary>
	/// Filled alongside _tableRecharge, so it keeps file order and duplicates that the dictionary
	/// collapses.
	/// </summary>
	private List<RechargeData> _rechargeList = new List<RechargeData>();
	private Dictionary<int, VipData> _tableVip = new Dictionary<int, VipData>();
	private Dictionary<uint, ExchangeItemData> _tableExchangeItem = new Dictionary<uint, ExchangeItemData>();
	/// <summary>
	/// Only _loadCompound fills this; getCompoundList returns it without loading anything.
	/// </summary>
	private List<CompoundData> _compoundDataList = new List<CompoundData>();
	private Dictionary<uint, FishStructs.ShopInfo> _shopList = new Dictionary<uint, FishStructs.ShopInfo>();
	/// <summary>
	/// Rooms whose ROOM_FLAG is 4.
	/// </summary>
	private List<RoomData> athleticRoomList = new List<RoomData>();
	/// <summary>
	/// Keyed by the VIP column; a later row with the same VIP value wins.
	/// </summary>
	private Dictionary<int, VipDataGift> vipGiftList = new Dictionary<int, VipDataGift>();
	private List<string> _lisenceTextList = new List<string>();

	/// <summary>
	/// These two counters are incremented during _loadTask and are never reset here.
	/// </summary>
	public int dailyTaskCount = 0;
	public int challengeTaskCount = 0;

	public DataManager()
	{
	}
	
	protected override void init()
	{
	}

	/// <summary>
	/// Chooses the source by the active scene: outside "DynUpdate" it reads from Resources under
	/// "json@/", inside it goes through AssetManager. Callers read .text straight away, so the
	/// named asset must exist.
	/// </summary>
	public static TextAsset getAsset(string name)
	{
		TextAsset asset = null;
		// 正常获取(游戏内).	
		if (Application.loadedLevelName != "DynUpdate") {
			asset = Resources.Load("json@/" + name) as TextAsset;
		} else {	// 动态更新加载配置表.
			asset = AssetManager.instance.getOrLoadAsset("Json", name, "json@/") as TextAsset;
		}
        
        return asset;
	}

	/// <summary>
	/// Scenes are loaded before shoals because _loadSceneShoal indexes _tableScene by SceneID and
	/// throws for any shoal whose scene is absent.
	/// </summary>
	public SceneData getScene(int sceneID)
	{
		if (_tableScene.Count == 0) {
			_loadScene(getAsset("tDictScene").text);
			_loadSceneShoal(getAsset("tDictSceneShoal").text);
		}
		// The ContainsKey check turns an unknown ID into null instead of a KeyNotFoundException.
		return _tableScene.ContainsKey(sceneID) ? _tableScene[sceneID] : null;
	}

	/// <summary>
	/// Returns the live dictionary, so callers that modify it change what every later lookup sees.
	/// </summary>
	public Dictionary<int, SceneData> getSceneList()
	{
		if (_tableScene.Count == 0) {
			_loadScene(getAsset("tDictScene").text);
			_loadSceneShoal(getAsset("tDictSceneShoal").text);
		}
		return _tableScene;
	}

	public FishData getFish(int fishID)
	{
		if (_tableFish.Count == 0) {
			_loadFish(getAsset("tDictFish").text);
		}
		return _tableFish.ContainsKey(fishID) ? _tableFish[fishID] : null;
	}

	public Dictionary<int, FishData> getFishList()
	{
		if (_tableFish.Count == 0) {
			_loadFish(getAsset("tDictFish").text);
		}
		return _tableFish;
	}

	/// <summary>
	/// Returns the SceneData's own shoal list, not a copy.
	/// </summary>
	public List<ShoalData> getShoal(int sceneID)
	{
		if (_tableScene.Count == 0) {
			_loadScene(getAsset("tDictScene").text);
			_loadSceneShoal(getAsset("tDictSceneShoal").text);
		}
		return _tableScene.ContainsKey(sceneID) ? _tableScene[sceneID].shoal : null;
	}

	public PathData getPath(int pathID)
	{
		if (_tablePath.Count == 0) {
			_loadPath(getAsset("tDictPath").text);
		}
		return _tablePath.ContainsKey(pathID) ? _tablePath[pathID] : null;
	}

	public GunData getGun(int gunID)
	{
		if (_tableGun.Count == 0) {
			_loadGun(getAsset("tDictGun").text);
		}
		return _tableGun.ContainsKey(gunID) ? _tableGun[gunID] : null;
	}

	public Dictionary<int, GunData> getGunList()
	{
		if (_tableGun.Count == 0) {
			_loadGun(getAsset("tDictGun").text);
		}
		return _tableGun;
	}

	/// <summary>
	/// The returned list holds every formation row sharing this FormationID.
	/// </summary>
	public List<FormationData> getFormation(int formationID)
	{
		if (_tableFormation.Count == 0) {
			_loadFormation(getAsset("tDictFormation").text);
		}
		return _tableFormation.ContainsKey(formationID) ? _tableFormation[formationID] : null;
	}

	/// <summary>
	/// Tests _rechargeList while getRecharge tests _tableRecharge; one _loadRecharge call fills
	/// both.
	/// </summary>
	public List<RechargeData> rechargeList {
		get {
			if (_rechargeList.Count == 0) {
				_loadRecharge(getAsset("tDictVipRecharge").text);
			}
			return _rechargeList;
		}
	}

	/// <summary>
	/// Looks up by ITEM_TYPEID.
	/// </summary>
	public FishStructs.ShopInfo getShopItem(uint TypeId) {
		if (_shopList.Count == 0) {
			_loadShop(getAsset("tDictShop").text);
		}

		return _shopList.ContainsKey(TypeId)? _shopList[TypeId]:null;
	}

	/// <summary>
	/// Looks up by the VIP column of tDictVipGift.
	/// </summary>
	public VipDataGift getVipItem(int vipLevel) {
		if (vipGiftList.Count == 0)
			_loadVipGift(getAsset("tDictVipGift").text);

		return vipGiftList.ContainsKey(vipLevel) ? vipGiftList[vipLevel] : null;
	}

	/// <summary>
	/// Linear scan of one formation group that returns the first row whose index matches. Example:
	/// formation 7 with rows of index 1, 2 and 3 returns the second row for index 2, and null for
	/// index 9 or for an unknown formation.
	/// </summary>
	public FormationData getFormationFish(int formationID, int index)
	{
		List<FormationData> list = getFormation(formationID);
		if (list == null)
			return null;

		foreach (FormationData fish in list) {
			if (fish.index == index)
				return fish;
		}
		return null;
	}

	public RewardData getReward(int rewardID)
	{
		if (_tableReward.Count == 0) {
			_loadReward(getAsset("tDictReward").text);
		}
		return _tableReward.ContainsKey(rewardID) ? _tableReward[rewardID] : null;
	}

	/// <summary>
	/// Builds a new list on each call by scanning every reward, in dictionary enumeration order; an
	/// unmatched room gives an empty list, not null.
	/// </summary>
	public List<RewardData> getRewardByRoomID(int roomID)
	{
		if (_tableReward.Count == 0) {
			_loadReward(getAsset("tDictReward").text);
		}

		List<RewardData> list = new List<RewardData>();
		foreach (RewardData reward in _tableReward.Values) {
			if (reward.roomID == roomID) {
				list.Add(reward);
			}
		}
		return list;
	}

	public Dictionary<int, TaskData> getTaskList()
	{
		if (_tableTask.Count == 0) {
			_loadTask(getAsset("tDictTask").text);
		}
		return _tableTask;
	}

	public TaskData getTask(int taskID)
	{
		if (_tableTask.Count == 0) {
			_loadTask(getAsset("tDictTask").text);
		}
		return _tableTask.ContainsKey(taskID) ? _tableTask[taskID] : null;
	}

	public ItemData getItem(uint itemID)
	{
		if (_tableItem.Count == 0) {
			_loadItem(getAsset("tDictItem").text);
		}
		return _tableItem.ContainsKey(itemID) ? _tableItem[itemID] : null;
	}

	/// <summary>
	/// Only this getter loads tDictGiftShop.
	/// </summary>
	public Dictionary<uint, ExchangeItemData> getExchageItemDict()
	{
		if (_tableExchangeItem.Count == 0) {
			_loadExchangeItem(getAsset("tDictGiftShop").text);
		}
		return _tableExchangeItem;
	}

	/// <summary>
	/// Does not load the table itself, so it returns null until getExchageItemDict has run at least
	/// once.
	/// </summary>
	public ExchangeItemData getExchangeItem(uint itemID)
	{
		return _tableExchangeItem.ContainsKey(itemID) ? _tableExchangeItem[itemID] : null;
	}

	public ActivityData getActivity(uint actKey)
	{
		if (_tableActivity.Count == 0) {
			_loadActivity(getAsset("tDictActivity").text);
		}
		return _tableActivity.ContainsKey(actKey) ? _tableActivity[actKey] : null;
	}

	public List<ActivityData> getOnlineGiftList()
	{
		if (_tableActivity.Count == 0) {
			_loadActivity(getAsset("tDictActivity").text);
		}
		return onlineGiftList;
	}

	public List<ActivityData> getSerialCheckInList()
	{
		if (_tableActivity.Count == 0) {
			_loadActivity(getAsset("tDictActivity").text);
		}
		return serialCheckInList;
	}

	public List<ActivityData> getTotalCheckInList()
	{
		if (_tableActivity.Count == 0) {
			_loadActivity(getAsset("tDictActivity").text);
		}
		return totalCheckInList;
	}

	public List<ActivityData> getSharpTimeGiftList()
	{
		if (_tableActivity.Count == 0) {
			_loadActivity(getAsset("tDictActivity").text);
		}
		return sharpTimeGiftList;
	}

	public List<ActivityData> getDailyGiftList()
	{
		if (_tableActivity.Count == 0) {
			_loadActivity(getAsset("tDictActivity").text);
		}
		return dailyGiftList;
	}

	public RoomData getRoom(int roomID)
	{
		if (_tableRoom.Count == 0) {
			_loadRoom(getAsset("tDictRoom").text);
		}
		return _tableRoom.ContainsKey(roomID) ? _tableRoom[roomID] : null;
	}
	
	public List<RoomData> getRoomList()
	{
		if (_roomList.Count == 0) {
			_loadRoom(getAsset("tDictRoom").text);
		}
		return _roomList;
	}

	/// <summary>
	/// Tests _tableRoom but returns the athletic subset, which may be empty even when rooms were
	/// loaded.
	/// </summary>
	public List<RoomData> getAthleticRoom()
	{
		if (_tableRoom.Count == 0) {
			_loadRoom(getAsset("tDictRoom").text);
		}
		return athleticRoomList;
	}

	/// <summary>
	/// All three room collections are cleared together so the next room getter reloads tDictRoom
	/// cleanly. If only _roomList were cleared, _loadRoom would call _tableRoom.Add on an ID that
	/// is already present and throw.
	/// </summary>
	public void CleanRoomList()
	{
		_roomList.Clear();
		_tableRoom.Clear();
		athleticRoomList.Clear();
	}

	/// <summary>
	/// Keyed by Recharge_id.
	/// </summary>
	public RechargeData getRecharge(int id)
	{
		if (_tableRecharge.Count == 0) {
			_loadRecharge(getAsset("tDictVipRecharge").text);
		}
		return _tableRecharge.ContainsKey(id) ? _tableRecharge[id] : null;
	}

	/// <summary>
	/// 根据对应的VIP ID获取VIP相关信息
	/// </summary>
	/// <returns>The vip.</returns>
	/// <param name="id">VIP ID</param>
	public VipData getVip(int id)
	{
		if (_tableVip.Count == 0) {
			_loadVip(getAsset("tDictVip").text);
		}
		return _tableVip.ContainsKey(id) ? _tableVip[id] : null;
	}

	/// <summary>
	/// Returns how many distinct VIP_ID rows were loaded, not the largest vipLevel. Example: rows
	/// with VIP_ID 0 through 10 give 11.
	/// </summary>
	public int MaxVipLevel()
	{
		if (_tableVip.Count == 0)
		{
			_loadVip(getAsset("tDictVip").text);
		}
		return _tableVip.Count;
	}

	/// <summary>
	/// Returns whatever _loadCompound has put in the list, possibly empty.
	/// </summary>
	public List<CompoundData>  getCompoundList()
	{
		return _compoundDataList;
	}

	/// <summary>
	/// Loads the task table if needed, since _loadTask is what fills the STYLE 3 list.
	/// </summary>
	public List<TaskData> getActivityTaskList()
	{
		if (_tableTask.Count == 0) {
			_loadTask(getAsset("tDictTask").text);
		}
		
		return _activityTaskList;
	}

	public List<TaskData> getAllTask()
	{
		if (_tableTask.Count == 0) {
			_loadTask(getAsset("tDictTask").text);
		}
		return taskList;
	}

	/// <summary>
	/// Each agreement row's note becomes one string, in file order.
	/// </summary>
	public List<string> getLisenceTextList()
	{
		if (_lisenceTextList.Count == 0)
		{
			_loadLisence(getAsset("tDictAgreement").text);
		}
		return _lisenceTextList;
	}

	/// <summary>
	/// An empty cell becomes 0; any other non-numeric text makes int.Parse throw. Example: "" gives
	/// 0, "12" gives 12.
	/// </summary>
	int _parseInt(string str)
	{
		return str == string.Empty ? 0 : int.Parse(str);
	}
	
	/// <summary>
	/// Same rule as _parseInt, but unsigned; a negative number makes uint.Parse throw.
	/// </summary>
	uint _parseUint(string str)
	{
		return (uint)(str == string.Empty ? 0 : uint.Parse(str));
	}
	
	float _parseFloat(string str)
	{
		return str == string.Empty ? 0.0f : float.Parse(str);
	}
	
	/// <summary>
	/// Only the exact text "1" is true; "true", "2" and "" are all false.
	/// </summary>
	bool _parseBool(string str)
	{
		return str == "1" ? true : false;
	}
	
	/// <summary>
	/// Expects "x;y", e.g. "3.5;-2" gives (3.5, -2). Fewer than two parts throws, and an empty part
	/// makes float.Parse throw.
	/// </summary>
	Vector2 _parseVec2(string str)
	{
		string[] vec2 = str.Split(new char[]{';'});
		return new Vector2(float.Parse(vec2[0]), float.Parse(vec2[1]));
	}
	
	/// <summary>
	/// Same format with three parts, e.g. "1;2;3" gives (1, 2, 3).
	/// </summary>
	Vector3 _parseVec3(string str)
	{
		string[] vec3 = str.Split(new char[]{';'});
		return new Vector3(float.Parse(vec3[0]), float.Parse(vec3[1]), float.Parse(vec3[2]));
	}

	/// <summary>
	/// Each piece goes through _parseInt, so empty pieces become 0. Example: "1;2;;4" gives [1, 2,
	/// 0, 4], and "" gives [0] because splitting an empty string yields one empty piece.
	/// </summary>
	List<int> _parseList(string str)
	{
		string[] list = str.Split(new char[]{';'});
		List<int> result = new List<int>();
		foreach (string s in list) {
			result.Add(_parseInt(s));
		}
		return result;
	}

	/// <summary>
	/// Splits on the given separator; unlike _parseList, an empty piece makes int.Parse throw.
	/// </summary>
	int[] _splitInt(string seqStr, char seq)
	{
		string[] splitValue = seqStr.Split(seq);
		int[] result = new int[splitValue.Length];
		
		for (int i = 0; i != splitValue.Length; ++i) {
			result[i] = int.Parse(splitValue[i]);
		}
		return result;
	}

	/// <summary>
	/// Each row becomes one SceneData; a repeated SceneID replaces the earlier entry.
	/// </summary>
	void _loadScene(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			SceneData scene = new SceneData();
			scene.sceneID = _parseInt(data[i]["SceneID"].ToString());
			scene.time = _parseInt(data[i]["TotalTime"].ToString());
			scene.bgRes = data[i]["BackgroundID"].ToString();
			_tableScene[scene.sceneID] = scene;
		}
	}
	/// <summary>
	/// Appends to the existing scene objects, so it must run after _loadScene and only once per
	/// load, or shoals would be duplicated.
	/// </summary>
	void _loadSceneShoal(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			int sceneID = _parseInt(data[i]["SceneID"].ToString());
			SceneData scene = _tableScene[sceneID];
			
			ShoalData shoal = new ShoalData();
			shoal.shoalID = _parseInt(data[i]["ShoalID"].ToString());
			shoal.delay = _parseFloat(data[i]["Delay"].ToString());
			shoal.perSpeed = _parseFloat(data[i]["PerSpeed"].ToString());
			shoal.formation = _parseList(data[i]["Formation"].ToString());
			scene.shoal.Add(shoal);
		}
	}

	/// <summary>
	/// The name column holds a language key resolved through LanguageMgr.getValue.
	/// </summary>
	void _loadFish(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			FishData fish = new FishData();
			fish.fishID = _parseInt(data[i]["FishTypeID"].ToString());
			fish.name = LanguageMgr.getValue(data[i]["NAME_KEY"].ToString());
			fish.type = _parseInt(data[i]["Type"].ToString());
			fish.killByBomb = _parseInt(data[i]["KILLBYBOMB"].ToString());
			fish.source = _parseInt(data[i]["Source"].ToString());
			// An empty Num cell gives 0 here, replacing FishData's default of 1.
			fish.num = _parseInt(data[i]["Num"].ToString());
			fish.score = _parseInt(data[i]["BaseScore"].ToString());
			fish.dynscore = _parseInt(data[i]["DynScore"].ToString());
			fish.target = _parseList(data[i]["Target"].ToString());
			fish.res = data[i]["Res"].ToString();
			fish.icon = data[i]["Icon"].ToString();
			_tableFish[fish.fishID] = fish;
		}
	}

	/// <summary>
	/// Reads up to six waypoint columns, Point1 to Point6, and skips empty ones, keeping column
	/// order. Each "x;y" point becomes a Vector3 with z set to 0. Example: Point1 "0;0", Point2
	/// "5;3" and the rest empty give two points.
	/// </summary>
	void _loadPath(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			PathData path = new PathData();
			path.pathID = _parseInt(data[i]["PathID"].ToString());
			if (data[i]["Point1"].ToString().Length != 0) {
				path.points.Add((Vector3)_parseVec2(data[i]["Point1"].ToString()));
			}
			if (data[i]["Point2"].ToString().Length != 0) {
				path.points.Add((Vector3)_parseVec2(data[i]["Point2"].ToString()));
			}
			if (data[i]["Point3"].ToString().Length != 0) {
				path.points.Add((Vector3)_parseVec2(data[i]["Point3"].ToString()));
			}
			if (data[i]["Point4"].ToString().Length != 0) {
				path.points.Add((Vector3)_parseVec2(data[i]["Point4"].ToString()));
			}
			if (data[i]["Point5"].ToString().Length != 0) {
				path.points.Add((Vector3)_parseVec2(data[i]["Point5"].ToString()));
			}
			if (data[i]["Point6"].ToString().Length != 0) {
				path.points.Add((Vector3)_parseVec2(data[i]["Point6"].ToString()));
			}
			_tablePath[path.pathID] = path;
		}
	}

	/// <summary>
	/// Creates a group list the first time a FormationID appears, then appends each row to it.
	/// </summary>
	void _loadFormation(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			FormationData formation = new FormationData();
			formation.formationID = _parseInt(data[i]["FormationID"].ToString());
			formation.index = _parseInt(data[i]["FormationIndex"].ToString());
			formation.fishTypeID = _parseInt(data[i]["FishID"].ToString());
			formation.pathID = _parseInt(data[i]["PathID"].ToString());
			formation.moveType = _parseInt(data[i]["Type"].ToString());
			formation.per = _parseFloat(data[i]["Per"].ToString());
			formation.radius = _parseFloat(data[i]["Radius"].ToString());
			formation.r_velocity = _parseFloat(data[i]["R_Velocity"].ToString());
			formation.angular = _parseFloat(data[i]["Angle"].ToString());
			formation.a_velocity = _parseFloat(data[i]["A_Velocity"].ToString());
			if (!_tableFormation.ContainsKey(formation.formationID))
				_tableFormation.Add(formation.formationID, new List<FormationData>());
			_tableFormation[formation.formationID].Add(formation);
		}
	}

	/// <summary>
	/// ITEM_SETS is split on ';' into raw item code strings; an empty cell leaves one empty string
	/// in items.
	/// </summary>
	void _loadReward(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			RewardData reward = new RewardData();
			reward.items = new List<string>();
			reward.ID = _parseInt(data[i]["REWARD_ID"].ToString());
			reward.roomID = _parseInt(data[i]["ROOM_ID"].ToString());
			reward.rank = _parseList(data[i]["RANKINGS"].ToString());
			reward.ticket = _parseInt(data[i]["TICKET_NUM"].ToString());
			reward.gold = _parseInt(data[i]["COIN_NUM"].ToString());
			reward.diamond = _parseInt(data[i]["DIAMOND_NUM"].ToString());
			string itemSets = data[i]["ITEM_SETS"].ToString();
            string[] itemSet = itemSets.Split(new char[] { ';' });
			foreach (string itemCode in itemSet) {
				reward.items.Add(itemCode);
			}
			_tableReward[reward.ID] = reward;
		}
	}

	/// <summary>
	/// Each row is counted by STYLE, added to taskList and stored in _tableTask. Calling this again
	/// would add to the counters and lists a second time.
	/// </summary>
	void _loadTask(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			TaskData task = new TaskData();
			task.taskID = _parseInt(data[i]["TASK_ID"].ToString());
			task.name = data[i]["NAME"].ToString();
			task.note = data[i]["NOTE"].ToString();
			task.type = _parseInt(data[i]["STYLE"].ToString());
			task.preTaskID = _parseInt(data[i]["PRE_TASKID"].ToString());
			task.targetType = _parseInt(data[i]["TARGET_TYPE"].ToString());
			task.targetValue = data[i]["TARGET_VALUE"].ToString();
			task.targetTime = _parseInt(data[i]["TASK_TIME"].ToString());
			task.roomsID = _parseList(data[i]["ROOM_IDS"].ToString());
			task.rewardID = _parseInt(data[i]["REWARD"].ToString());
			task.liveness = _parseInt(data[i]["LIVENESS"].ToString());
			// STYLE 1 adds to dailyTaskCount, 2 to challengeTaskCount, 3 to the activity list; any
			// other style is only stored.
			if (task.type == 1) {
				dailyTaskCount ++;
			}
			else if (task.type == 2) {
				challengeTaskCount ++;
			}
			else if (task.type == 3) {
				_activityTaskList.Add(task);
			}
			taskList.Add(task);
			_tableTask[task.taskID] = task;
		}
	}

	void _loadGun(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			GunData gun = new GunData();
			gun.gunID = _parseInt(data[i]["Gun_ID"].ToString());
			gun.gunLevel = _parseInt(data[i]["Gun_level"].ToString());
			gun.gunRes = data[i]["Gun_Res"].ToString();
			gun.netRes = data[i]["Net_Res"].ToString();
			gun.bulletRes = data[i]["Bullet_Res"].ToString();
			// Gun_Speed is stored as minInterval.
			gun.minInterval = _parseInt(data[i]["Gun_Speed"].ToString());
			_tableGun[gun.gunID] = gun;
		}
	}
	
	/// <summary>
	/// Name and note columns are language keys resolved through LanguageMgr.
	/// </summary>
	void _loadItem(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			ItemData item = new ItemData();
			item.itemTypeID = _parseUint(data[i]["ITEM_TYPEID"].ToString());
			item.name = LanguageMgr.getValue(data[i]["NAME_KEY"].ToString());
			item.note = LanguageMgr.getValue(data[i]["NOTE_KEY"].ToString());
			item.itemClass = _parseUint(data[i]["ITEM_CLASS"].ToString());
			item.itemParam = _parseUint(data[i]["ITEM_PARAM_0"].ToString());
			item.resID = data[i]["PNG_RESID"].ToString();
			_tableItem[item.itemTypeID] = item;
		}
	}

	/// <summary>
	/// Each row is added to the category list for its ACT_TYPEID; type 4 and any unlisted type go
	/// only into _tableActivity. The time column is kept as raw text.
	/// </summary>
	void _loadActivity(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			ActivityData activity = new ActivityData();
			activity.actKey = _parseUint(data[i]["ACT_KEY"].ToString());
			activity.actTypeID = _parseUint(data[i]["ACT_TYPEID"].ToString());
			activity.actValue = _parseUint(data[i]["ACT_VALUE"].ToString());
			activity.rewardID = _parseUint(data[i]["REWARD_ID"].ToString());
			activity.time = data[i]["time"].ToString();
			// 每日礼包
			if (activity.actTypeID == 1) {
				dailyGiftList.Add(activity);
			}
			// 每日在线礼包
			else if (activity.actTypeID == 2) {
				onlineGiftList.Add(activity);
			}
			else if (activity.actTypeID == 3) {
				sharpTimeGiftList.Add(activity);
			}
			else if (activity.actTypeID == 5) {
				serialCheckInList.Add(activity);
			}
			else if (activity.actTypeID == 6) {
				totalCheckInList.Add(activity);
			}
			// The first row for an ACT_KEY is kept and later duplicates are skipped, although the
			// category lists above still received them.
			if (!_tableActivity.ContainsKey(activity.actKey)) {
				_tableActivity[activity.actKey] = activity;
			}
		}
	}

	/// <summary>
	/// Uses Dictionary.Add, so a repeated ROOM_ID throws partway through, with earlier rows already
	/// stored in all three collections.
	/// </summary>
	void _loadRoom(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			RoomData room = new RoomData();
			room.roomID = _parseInt(data[i]["ROOM_ID"].ToString());
            string nameKey = data[i]["ROOM_NAME_KEY"].ToString();
			room.roomName = LanguageMgr.getValue(data[i]["ROOM_NAME_KEY"].ToString());
			room.room_name = data[i]["ROOM_NAME"].ToString();
			room.roomFlag = _parseInt(data[i]["ROOM_FLAG"].ToString());
			room.putBullet = _parseInt(data[i]["PUT_SCORE_MIN"].ToString());
			room.roomRule = LanguageMgr.getValue(data[i]["FIELD3_KEY"].ToString());
			room.openTime = data[i]["OPEN_TIMES"].ToString();
			room.roomInfo = data[i]["FIELD3"].ToString();
			room.gunList = data[i]["GUN_LIST"].ToString();
			// Rooms with flag 5 do not read NOTE and keep the field's default value.
			if (room.roomFlag != 5) {
				room.note = _parseInt(data[i]["NOTE"].ToString());
			}
			// Rooms with flag 4 also go into athleticRoomList.
			if (room.roomFlag == 4) {
				athleticRoomList.Add(room);
			}
			_tableRoom.Add(room.roomID, room);
			_roomList.Add(room);
		}
	}

	void _loadRecharge(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; i++) {
			RechargeData recharge = new RechargeData();
			recharge.ID = _parseInt(data[i]["Recharge_id"].ToString());
			recharge.name = LanguageMgr.getValue(data[i]["Name_KEY"].ToString());
			// position comes from the same Recharge_id column as ID.
			recharge.position = _parseInt(data[i]["Recharge_id"].ToString());
			recharge.icon = data[i]["Icon"].ToString();
			recharge.type = _parseInt(data[i]["Type"].ToString());
			recharge.status = _parseInt(data[i]["Label"].ToString());
			recharge.buyLimit = _parseInt(data[i]["Buy_num"].ToString());
			recharge.price = _parseInt(data[i]["RMB"].ToString());
			recharge.money = _parseInt(data[i]["MONEY"].ToString());
			recharge.dailyGift = data[i]["Gift_daily"].ToString();
			recharge.extraGift = data[i]["Gift_extra"].ToString();
			recharge.des = LanguageMgr.getValue(data[i]["FIELD2_KEY"].ToString());
			_tableRecharge[recharge.ID] = recharge;
			_rechargeList.Add(recharge);
		}
	}

	/// <summary>
	/// The whole load runs in a try block; on any exception the message is logged and loading
	/// stops, keeping the rows already added. VIP_REWARD holds "id:level", e.g. "12:3" gives
	/// rewardID 12 and rewardLevel 3. A cell without ':' throws and is caught here.
	/// </summary>
	void _loadVip(string text)
	{
		try {
			JsonData data = JsonMapper.ToObject(text);
			for (int i = 0; i < data.Count; i++) {
				VipData vip = new VipData();
				vip.vipID = _parseInt(data[i]["VIP_ID"].ToString());
				vip.vipLevel = _parseInt(data[i]["VIP_LEVEL"].ToString());
				vip.vipExp = _parseInt(data[i]["VIP_EXP"].ToString());
				string vipReward = data[i]["VIP_REWARD"].ToString();
				string[] rewardItem = vipReward.Split(new char[]{':'});
				vip.rewardID = _parseInt(rewardItem[0]);
				vip.rewardLevel =  _parseInt(rewardItem[1]);
				vip.vipFishConversion = _parseInt(data[i]["VIP_Fish_conversion"].ToString());
				vip.vipConversionLottery = _parseInt(data[i]["VIP_Conversion_lottery"].ToString());
				vip.vipSevenReward = _parseInt(data[i]["VIP_Seven_reward"].ToString());
				vip.vipPrivilage = LanguageMgr.getValue(data[i]["vip_privileges"].ToString());
				vip.vipPermutation = LanguageMgr.getValue(data[i]["VIP_permutation"].ToString());
				// These two columns use int.Parse directly, so unlike _parseInt an empty cell
				// throws and ends the load through the catch.
				vip.vipSiginPlus = int.Parse(data[i]["VIP_SIGNIN_PLUS"].ToString());
				vip.vipMatchPlus = int.Parse(data[i]["vip_match_plus"].ToString());

				_tableVip[vip.vipID] = vip;
			}
		}
		catch(System.Exception e)
		{
			Debug.Log(e.Message);
		}
	}

	/// <summary>
	/// Appends every row to _compoundDataList in file order, with no keyed lookup.
	/// </summary>
	void _loadCompound(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for(int i = 0; i < data.Count; ++i)
		{
			CompoundData compound = new CompoundData();
            compound.ID = _parseInt(data[i]["ID"].ToString());
			compound.itemID = _parseInt(data[i]["ItemID"].ToString());
			compound.name = data[i]["Name"].ToString();
			compound.type = _parseInt(data[i]["Type"].ToString());
			compound.costType = _parseInt(data[i]["Costtype"].ToString());
			compound.price = _parseInt(data[i]["Price"].ToString());
			compound.meterial1 = _parseInt(data[i]["Material1"].ToString());
			compound.mtrNum1 = _parseInt(data[i]["MtrNum1"].ToString());
			compound.meterial2 = _parseInt(data[i]["Material2"].ToString());
			compound.mtrNum2 = _parseInt(data[i]["MtrNum2"].ToString());
			compound.meterial3 =  _parseInt(data[i]["Material3"].ToString());
			compound.mtrNum3 = _parseInt(data[i]["MtrNum3"].ToString());
			_compoundDataList.Add(compound);
		}
	}

	/// <summary>
	/// Rows are keyed by ITEM_TYPEID, not shopkey, so two rows for the same item leave only the
	/// later one.
	/// </summary>
	void _loadExchangeItem(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; ++i)
		{
			ExchangeItemData item = new ExchangeItemData();
			item.shopKey = _parseUint(data[i]["shopkey"].ToString());
			item.itemTypeID = _parseUint(data[i]["ITEM_TYPEID"].ToString());
			_tableExchangeItem[item.itemTypeID] = item;
		}
	}

	/// <summary>
	/// Keyed by ITEM_TYPEID; the describe column is a language key, while POS and TERM stay as raw
	/// text.
	/// </summary>
	void _loadShop(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; ++i)
		{
			FishStructs.ShopInfo info = new FishStructs.ShopInfo();
			info.item_typeid = _parseUint(data[i]["ITEM_TYPEID"].ToString());
			info.describe = LanguageMgr.getValue(data[i]["GIVE_DESCRIBE_KEY"].ToString());
			info.type = _parseUint(data[i]["TYPE"].ToString());
			info.pos = data[i]["POS"].ToString();
			info.item_label = _parseUint(data[i]["ITEM_LABEL"].ToString());
			info.currency = _parseUint(data[i]["CURRENCY"].ToString());
			info.price = _parseUint(data[i]["PRICE"].ToString());
			info.discount = _parseUint(data[i]["DISCOUNT"].ToString());
			info.reward_coin = _parseUint(data[i]["REWARD_COIN"].ToString());
			info.term = data[i]["TERM"].ToString();
			_shopList[info.item_typeid] = info;
		}
	}

	/// <summary>
	/// Every column goes through int.Parse, so an empty cell throws and ends the load.
	/// </summary>
	void _loadVipGift(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; ++i)
		{
			VipDataGift info = new VipDataGift();
			info.VIP = int.Parse(data[i]["VIP"].ToString());
			info.ITEM_TYPEID = int.Parse(data[i]["ITEM_TYPEID"].ToString());
			info.CURRENCY = int.Parse(data[i]["CURRENCY"].ToString());
			info.PRICE = int.Parse(data[i]["PRICE"].ToString());
			info.DISCOUNT = int.Parse(data[i]["DISCOUNT"].ToString());
			vipGiftList[info.VIP] = info;
		}
	}

	/// <summary>
	/// Reads each row's note column in file order.
	/// </summary>
	void _loadLisence(string text)
	{
		JsonData data = JsonMapper.ToObject(text);
		for (int i = 0; i < data.Count; ++i)
		{
			string des = string.Empty;
			des = data[i]["note"].ToString();
			_lisenceTextList.Add(des);
		}
	}
}

/// <summary>
/// The shoal list starts empty and is filled only by _loadSceneShoal.
/// </summary>
public class SceneData
{
	public int sceneID;
	public int time;
	public string bgRes;
	public List<ShoalData> shoal = new List<ShoalData>();
}

/// <summary>
/// num defaults to 1, but _loadFish always overwrites it from the Num column.
/// </summary>
public class FishData
{
	public int fishID;
	public string name;
	public int type;			// 1:小 2:中 3:大 4:炸弹 5:随机变 6:金蟾.
	public int killByBomb;	// 1 可以被炸死 2:不可以.
	public int source;			// 1:普通生成 2:只能由PHP生成
	public int num = 1;			// 大鱼数量.
	public int score;			  // 基础得分.
	public int dynscore;		  // 动态得分.
	public List<int> target = new List<int>();
	public string res;			  // 资源ID.
	public string icon;			 // 图标.
}

/// <summary>
/// Points come from the Point1 to Point6 columns, with z always 0.
/// </summary>
public class PathData
{
	public int pathID;
	public List<Vector3> points = new List<Vector3>();
}

/// <summary>
/// One row of a formation, grouped by formationID and ordered by index within the group.
/// </summary>
public class FormationData
{
	public int formationID;
	public int index;			// 阵列序号.
	public int fishTypeID;
	public int pathID;			// 轨迹.
	public int moveType;		// 移动方式: 1,轨迹; 2,圆圈;
	public float per;			// 速度系数.
	public float radius;		// 半径.
	public float r_velocity;	// 水平速度.
	public float angular;		// 角度差.
	public float a_velocity;	// 角速度.
}
