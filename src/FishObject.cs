using UnityEngine;

/// <summary>
/// Spawner's record of one fish of the scene, kept under its packed id whether or not the fish is
/// on screen; FishObj is the pooled object while the fish swims.
/// </summary>
public class FishObject
{
    public int TypeID;
    public int Score;
    public bool DynScore;
    public bool Created;
    public bool Dead;
    public bool Lock;
    public GameObject FishObj;
    public Transform Parent;

    private int _id;

    public FishObject(int id)
    {
        _id = id;
    }

    /// <summary>
    /// Takes an object from the fish pool of TypeID; Created stays false when the pool has none.
    /// </summary>
    public void CreatObj()
    {
        FishObj = Singleton<ResourceManager>.instance.getFishObj(TypeID);
        if (FishObj == null)
        {
            return;
        }

        FishObj.transform.parent = Parent;

        // The Fish carries the packed id, which is what hits and catches are reported by.
        Fish fish = FishObj.GetComponent<Fish>();
        fish.SetInstanceID(_id);
        fish.SetTypeID(TypeID);
        fish.dynScore = DynScore;
        fish.Score = Score;

        FishObj.SetActive(true);
        Created = true;
    }
}
