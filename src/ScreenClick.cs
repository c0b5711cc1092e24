/*
 * Turns raw touches into shooting input each frame. onTouch reduces all active touches to one
 * down, one move and one up sample, and the isPress flag decides whether a sample starts a press,
 * continues it or ends it. Touches landing on the current joystick are handed to it. Other
 * touches, unless they hit UI colliders, spawn a drip effect on the game background and aim the
 * main gun. Each press, move and release is forwarded to ShootManager as DOWN, PRESS or UP so the
 * click state machine can shoot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScreenClick : MonoBehaviour
{
    bool isPress;
    int _layermask;
    class cilckParam
    {
        public Vector3 point;
    }



    void Start()
    {
        _layermask = (1 << LayerMask.NameToLayer("2DUI")) | (1 << LayerMask.NameToLayer("2DUI_TOP"));
    }

    /// <summary>
    /// True when the ray hits nothing on the two UI layers within 200 units.
    /// </summary>
    bool isValidHit(Vector3 point)
    {
        Ray ray = UICamera.mainCamera.ScreenPointToRay(point);
        RaycastHit[] hits = Physics.RaycastAll(ray, 200.0f, _layermask);

        if (hits.Length > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Places a drip object from ResourceManager at the mouse position in game-camera world space,
    /// parented under the background object and on its layer.
    /// </summary>
    void onDown()
    {
        GameObject obj = Singleton<ResourceManager>.instance.getObjectBypreb(GameBackground.instance.prefabDrip);
        Vector2 pt = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        Vector2 dest = GameBackground.instance.gameCamera.ScreenToWorldPoint(pt);

        Vector3 dest2 = new Vector3(dest.x, dest.y, 0.0f);
        obj.transform.position = dest2;
        obj.transform.parent = GameBackground.instance.gameObject.transform;
        obj.layer = GameBackground.instance.gameObject.layer;
        obj.SetActive(true);
    }

    int count = 1;
    void Update()
    {
        onTouch();
    }

    void onTouch()
    {
        int downCount = 0;
        int upCount = 0;
        int motionCount = 0;
        int count = Input.touchCount;

        if (count == 0)
            return;

        cilckParam downParam = new cilckParam();
        cilckParam motionParam = new cilckParam();
        cilckParam upParam = new cilckParam();

        for (int i = 0; i < count; ++i)
        {
            Touch touch = Input.GetTouch(i);
            // The last began touch supplies the down point and the first moved or stationary touch
            // supplies the motion point; ended and cancelled touches count as up.
            if (touch.phase == TouchPhase.Began)
            {
                ++downCount;
                downParam.point = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                if (motionCount == 0)
                {
                    motionCount = 1;
                    motionParam.point = touch.position;
                }
            }
            else
            {
                upParam.point = touch.position;
                ++upCount;
            }
        }


        // Only one action runs per frame: a new press while released, a move while pressed, and an
        // up only if neither applied. While pressed, lifting one finger while another stays still
        // gives LongPress, not up.
        if (!isPress)
        {
            if (downCount > 0)
            {
                FirstDown(downParam.point);
                return;
            }
        }
        else
        {
            if (motionCount > 0)
            {
                LongPress(motionParam.point);
                return;
            }
        }


        if (upCount > 0)
        {
            up();
        }
    }

    void onMouse()
    {
        if(Input.GetMouseButton(0))
        {
            if (!isPress)
            {
                FirstDown(Input.mousePosition);
            }
            else
            {
                LongPress(Input.mousePosition);
            }
        }
        else
        {
            if (isPress)
            {
                up();
            }
        }
    }

    void FirstDown(Vector3 pt)
    {
        // The joystick gets first claim, and a touch it accepts skips the UI test and the drip
        // effect.
        if (SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick != null && SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick.isValidHit(pt))
        {
            isPress = true;
            SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick.onDown(pt);
            return;
        }
        // A touch blocked by UI leaves isPress false, so a later began touch can still start a
        // press.
        if (!isValidHit(pt))
        {
            return;
        }


        onDown();
        isPress = true;

        SingletonMonoBehavior<ShootManager>.instance.mainGun.setDirection();
        ShootManager.onEvent(ShootMgrTools.EVENT.DOWN);
    }

    void LongPress(Vector3 pt)
    {
        // A press that started elsewhere switches to joystick aiming once it slides inside the
        // stick; otherwise setDirection is called with no arguments.
        if (SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick != null)
        {
            if (SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick.isPress)
            {
                SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick.onPress(pt);
            }
            else if (SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick.isValidHit(pt))
            {
                SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick.onPress(pt);
            }
            else
            {
                SingletonMonoBehavior<ShootManager>.instance.mainGun.setDirection();
            }
        }
        else
        {
            SingletonMonoBehavior<ShootManager>.instance.mainGun.setDirection();
        }
        ShootManager.onEvent(ShootMgrTools.EVENT.PRESS);
    }
    /// <summary>
    /// Also returns the joystick to idle, which re-registers and dims it.
    /// </summary>
    void up()
    {
        isPress = false;
        ShootManager.onEvent(ShootMgrTools.EVENT.UP);
        if (SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick != null)
            SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick.setIdle();

    }
}
