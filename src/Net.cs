using UnityEngine;
using System.Collections;

/// <summary>
/// The net a bullet opens where it strikes. It catches every live fish within radius of its
/// centre, and reports them for the shooter the bullet carried.
/// </summary>
public class Net : MonoBehaviour
{
    public GameObject Gun;
    public int seatNo;
    public bool isRobot;
    public int bulletID;
    public uint playerUIN;
    public float radius = 1f;

    public void NetTrigger()
    {
        // Only the shooter's own client, or the one that computes a robot's shots, reports the
        // hit, so the server hears of each bullet once.
        if (playerUIN == Global.userInfo.uin || isRobot)
        {
            ArrayList fishs = new ArrayList();
            foreach (FishObject fishObject in Spawner.instance._mapFish.Values)
            {
                if (!fishObject.Created || fishObject.Dead)
                {
                    continue;
                }

                Fish fish = fishObject.FishObj.GetComponent<Fish>();
                if (fish.IsDead())
                {
                    continue;
                }

                Vector3 offset = fishObject.FishObj.transform.position - transform.position;
                offset.z = 0f;
                if (offset.magnitude <= radius)
                {
                    fishs.Add(fish.InstanceID());
                }
            }

            Singleton<SceneManager>.instance.reqHitFish(fishs, bulletID, isRobot ? 1 : 0, playerUIN);
        }

        ResourceManager.recycleDestroyer(gameObject);
    }
}
