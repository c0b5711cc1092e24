/*
 * Holds the gun objects for seats 0 to 3 in a scene-wide singleton and routes work by seat number.
 * Shoot passes another seat's shot to the Gun component at that seat, and GetMyGun resolves the
 * local seat through SceneManager. PlayerLeave resets a gun's rotation. Fire only looks up the gun
 * and does nothing more with it.
 */
using UnityEngine;

public class FireMgr : MonoBehaviour {
    public GameObject[] guns;
    public Transform leftTop;
    public Transform rightBottom;

    private static FireMgr instance;
    public static FireMgr Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake ()
    {
        instance = this;
    }

    public void Fire(int seat, float xPercent, float yPercent)
    {
        GameObject go = GetGun(seat);
        if (go == null)
            return;
    }

    public GameObject GetGun(int seat)
    {
        // Seats outside 0 to 3 give null. The guns array needs at least four entries, or an
        // in-range seat throws IndexOutOfRangeException.
        if (seat > 3 || seat < 0)
            return null;

        return guns[seat];
    }

    public Gun GetMyGun()
    {              
        Gun myGun = null;
        GameObject targetGO = Instance.GetGun(Singleton<SceneManager>.instance.mySeat);
        if(targetGO != null)
        {
            myGun = targetGO.GetComponent<Gun>();
        }
        return myGun;
    }

    public void Shoot(int iSeatNo, float x, float y, bool isRobot, uint uin, int bulletID)
    {
        // Shots for the local player's seat return here, so only other seats fire through this
        // method.
        if (iSeatNo == Singleton<SceneManager>.instance.mySeat)
            return;

        Vector2 pos = new Vector2(x, y);
        GameObject gunObj = GetGun(iSeatNo);
        if (gunObj != null)
        {
            Gun gun = gunObj.GetComponent<Gun>();
            gun.Fire(pos, iSeatNo, isRobot, uin, bulletID);
        }
        else
        {
			// A missing gun is logged and the shot is dropped.
			DebugProcess.addError("FireMgr, Shoot, cannot get gun object at seat " + iSeatNo);
		}
    }
    
    public void PlayerLeave(int iseat)
    {
        GameObject gunObj = GetGun(iseat);
        if(gunObj != null)
        {
			// Only the rotation is reset; the gun object stays active.
			gunObj.transform.localEulerAngles = Vector3.zero;
        }
    }


}
