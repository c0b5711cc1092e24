/*
 * Declares classes that only carry public fields, with no methods, defaults beyond the language's
 * or validation, so whatever code fills them decides what their values mean and whether they are
 * consistent.
 */
using System.Collections.Generic;
public class ShoalData
{
    public int shoalID;
    /// <summary>
    /// This list is created with each instance and is never null on a new object, unlike
    /// RewardData.rank, RewardData.items and TaskData.roomsID, which stay null until assigned.
    /// </summary>
    public List<int> formation = new List<int>();
    public float delay;
    public float perSpeed;
    public bool bCreate;
}
public class GunData
{
    public int gunID;
    public int gunLevel;
    public string gunRes;
    public string netRes;
    public string bulletRes;
    public int minInterval;
}
public class RewardData
{
    public int ID;
    public int roomID;
    public List<int> rank;
    public List<string> items;
    public int ticket;
    public int gold;
    public int diamond;
}
public class TaskData
{
    public int taskID;
    public List<int> roomsID;
    public string name;
    public string note;
    public int type;
    public int preTaskID;
    public int targetType;
    public string targetValue;
    public int targetTime;
    public int rewardID;
    public int liveness;
}
public class ItemData
{
    public uint itemTypeID;
    public string name;
    public string note;
    public uint itemClass;
    public uint itemParam;
    public string resID;
}
public class ActivityData
{
    public uint actKey;
    public uint actTypeID;
    public uint actValue;
    public uint rewardID;
    public string time;
}
public class RoomData
{
    public int roomID;
    public string roomName;
    /// <summary>
    /// A separate field from roomName; setting one leaves the other unchanged.
    /// </summary>
    public string room_name;
    public int roomFlag;
    public string openTime;
    public string roomInfo;
    /// <summary>
    /// Held as a single string rather than a list, so any splitting into individual entries happens
    /// outside this class.
    /// </summary>
    public string gunList;
    public int putBullet;
    public string roomRule;
    public int note;
}
public class RechargeData
{
    public int ID;
    public string name;
    public int position;
    public string icon;
    public int type;
    public int status;
    public int buyLimit;
    public int price;
    public int money;
    public string dailyGift; 
    public string extraGift; 
    public string des;
    public string productID;
}
public class VipData
{
    public int vipID;
    public int vipLevel;
    public int vipExp;
    public int rewardID;
    public int rewardLevel;
    public int vipFishConversion;
    public int vipConversionLottery;
    public int vipSevenReward;
    public string vipPrivilage;
    public string vipPermutation;
    public int vipSiginPlus;
    public int vipMatchPlus;
}
public class ExchangeItemData
{
    /// <summary>
    /// Repeats the ItemData fields, plus shopKey and type, without inheriting from ItemData, so the
    /// two types can't be used in place of each other.
    /// </summary>
    public uint shopKey;
    public uint itemTypeID;
    public uint type;
    public string name;
    public string note;
    public uint itemClass;
    public uint itemParam;
    public string resID;
}
public class CompoundData
{
    public int ID;
    public int itemID;
    public string name;
    public int type;
    public int costType;
    public int price;
    public int meterial1;
    public int mtrNum1;
    public int meterial2;
    public int mtrNum2;
    public int meterial3;
    public int mtrNum3;
}
public class VipDataGift
{
    public int VIP;
    /// <summary>
    /// This is an int, while ItemData.itemTypeID is a uint, so comparing or copying between them
    /// needs a cast.
    /// </summary>
    public int ITEM_TYPEID;
    public int CURRENCY;
    public int PRICE;
    public int DISCOUNT;
}
public class CdKeyRewardData
{
    public int type;
    public string numDes;
}
