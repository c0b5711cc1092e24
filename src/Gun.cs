using UnityEngine;

/// <summary>
/// The cannon of one seat (FireMgr.guns). Its barrel points along its local up axis; a shot puts a
/// bullet from the seat's pool there and sends the player's own shots to the server.
/// </summary>
public class Gun : MonoBehaviour
{
    /// <summary>
    /// World units a bullet flies in a second.
    /// </summary>
    const float BULLET_SPEED = 10f;

    public int gunID;
    /// <summary>
    /// The gun to show once the double-power gun ends; every level change lands here.
    /// </summary>
    public int tempGunID;
    public bool IsDouble;
    /// <summary>
    /// Cleared while a double-power reward flies to the gun, which keeps the seat from changing.
    /// </summary>
    public bool isChange = true;
    public CountNumber countNumber;

    private Transform _rockets;

    /// <summary>
    /// Seats 2 and 3 sit along the bottom edge (GameWindow.GetPlayerSeat).
    /// </summary>
    public bool IsButtom
    {
        get
        {
            return System.Array.IndexOf(FireMgr.Instance.guns, gameObject) >= 2;
        }
    }

    /// <summary>
    /// While the double-power gun is up a new level only waits in tempGunID; the end of the
    /// power-up passes bForce to put it on.
    /// </summary>
    public void setGun(int gunID, bool isSelf, bool bForce)
    {
        tempGunID = gunID;
        if (IsDouble && !bForce)
        {
            return;
        }

        this.gunID = gunID;
        countNumber.gameObject.SetActive(false);

        // The fire interval follows the player's own gun.
        if (isSelf)
        {
            ShootManager.onEvent(ShootMgrTools.EVENT.CHGGUN);
        }
    }

    /// <summary>
    /// The double-power gun: the player's own seat counts down the seconds it has left.
    /// </summary>
    public void setGun(bool isSelf, int timeLeft)
    {
        if (isSelf)
        {
            countNumber.gameObject.SetActive(true);
            // The top seats face the other way, so their numbers are turned round.
            countNumber.init(timeLeft, !IsButtom);
        }
    }

    /// <summary>
    /// A plain tap aims at the touch.
    /// </summary>
    public void setDirection()
    {
        Vector3 target = GameBackground.instance.gameCamera.ScreenToWorldPoint(Input.mousePosition);
        setDirection(target - transform.position);
    }

    public void setDirection(Vector3 vec)
    {
        Vector3 dir = new Vector3(vec.x, vec.y, 0f);
        float z = Vector3.Angle(new Vector3(0f, 1f, 0f), dir);
        if (dir.x > 0)
        {
            z = -z;
        }
        transform.rotation = Quaternion.Euler(0f, 0f, z);
    }

    /// <summary>
    /// Fires the player's own shot where the barrel points. The server gets the aim as a point on
    /// the screen in fractions of its size, which is how the other seats replay it.
    /// </summary>
    public void MainShoot()
    {
        Vector3 aim = GameBackground.instance.gameCamera.WorldToScreenPoint(transform.position + transform.rotation * new Vector3(0f, 1f, 0f));
        Vector2 pos = new Vector2(aim.x / Screen.width, aim.y / Screen.height);

        Fire(pos, Singleton<SceneManager>.instance.mySeat, false, Global.userInfo.uin, Singleton<SceneManager>.instance.bulletID);
        Singleton<SceneManager>.instance.reqShoot(pos.x, pos.y);
    }

    /// <summary>
    /// pos is the aim in screen fractions. The bullet carries the shooter, so its net can report
    /// the hit for that player.
    /// </summary>
    public void Fire(Vector2 pos, int seat, bool isRobot, uint uin, int bulletID)
    {
        Vector3 target = GameBackground.instance.gameCamera.ScreenToWorldPoint(new Vector3(pos.x * Screen.width, pos.y * Screen.height, 0f));
        setDirection(target - transform.position);

        GameObject bullet = Singleton<ResourceManager>.instance.getBulletObj(gunID, seat);
        if (bullet == null)
        {
            return;
        }

        // Bullets live under Game/Rockets, where SceneManager looks them up and clears them.
        if (_rockets == null)
        {
            _rockets = GameManager.instance.goGameScene.transform.Find("Game/Rockets");
        }
        bullet.transform.parent = _rockets;
        bullet.transform.position = transform.position;
        bullet.transform.rotation = transform.rotation;

        Rocket rocket = bullet.GetComponent<Rocket>();
        rocket.Gun = gameObject;
        rocket.seatNo = seat;
        rocket.isRobot = isRobot;
        rocket.bulletID = bulletID;
        rocket.playerUIN = uin;

        // The bullet's body flies it along the barrel; the walls bounce it until it meets a fish.
        bullet.GetComponent<Rigidbody2D>().velocity = transform.rotation * new Vector3(0f, BULLET_SPEED, 0f);
        bullet.SetActive(true);
    }
}
