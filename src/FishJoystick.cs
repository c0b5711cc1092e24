/*
 * On-screen aiming stick. ScreenClick forwards touch points here, and the stick converts them to
 * world space through the UI camera, aims the main gun along the offset from its centre and moves
 * the thumb sprite within a circle of radius size. setIdle returns the thumb to centre, dims the
 * sprites and registers this instance as ShootManager's current joystick, which is how ScreenClick
 * finds it.
 */
using DG.Tweening;
using UnityEngine;

public class FishJoystick : MonoBehaviour
{
    public enum STATE
    {
        HIDE,
        IDLE,
        DOWN,
        MOVE
    }

    public UISprite backOBj;
    public UISprite thumbOBj;
    public GameObject theRoot;

    private Transform _transform;
    private Vector3 _sourcePt;
    private int layermask;
    /// <summary>
    /// Thumb travel radius in world units; Awake multiplies it by the parent's x scale so it
    /// follows the UI scaling.
    /// </summary>
    private float size = 0.34583333f;

    public bool isPress { get; set; }

    void Awake()
    {
        layermask = (1 << LayerMask.NameToLayer("2DUI")) | (1 << LayerMask.NameToLayer("2DUI_TOP"));
        _transform = transform;
        _sourcePt = thumbOBj.transform.position;
        size *= _transform.parent.localScale.x;
    }
    /// <summary>
    /// A touch counts only if no 2DUI or 2DUI_TOP collider lies within 200 units along the ray and
    /// the point is no farther than size from the stick centre.
    /// </summary>
    public bool isValidHit(Vector3 point)
    {
        Ray ray = UICamera.mainCamera.ScreenPointToRay(point);
        RaycastHit[] hits = Physics.RaycastAll(ray, 200.0f, layermask);

        if (hits.Length > 0)
        {
            return false;
        }
            

        Vector3 dest = getPt(point);
        float dist = Vector3.Distance(dest, _transform.position);
        if (dist > size)
        {
            return false;
        }
        return true;
    }

    public void onDown(Vector3 point)
    {
        Vector3 dest = getPt(point);
        thumbOBj.transform.position = dest;
        Vector3 vec = getDirect(dest);
        SingletonMonoBehavior<ShootManager>.instance.mainGun.setDirection(vec);
        ShootManager.onEvent(ShootMgrTools.EVENT.DOWN);
        setMain();
    }
    
    Vector3 getDirect(Vector3 point)
    {
        return point - new Vector3(_transform.position.x, _transform.position.y, 0.0f);
    }

    Vector3 getPt(Vector3 point)
    {
        Vector2 pt = new Vector2(point.x, point.y);
        Vector2 dest = UICamera.mainCamera.ScreenToWorldPoint(pt);

        return new Vector3(dest.x, dest.y, 0.0f);
    }


    public void onPress(Vector3 point)
    {
        if(!isPress)
        {
            setMain();
        }

        isPress = true;
        Vector3 dest = getPt(point);
        Vector3 vec = getDirect(dest);
        SingletonMonoBehavior<ShootManager>.instance.mainGun.setDirection(vec);


        float dist = Vector3.Distance(dest, _transform.position);
        if (dist > size)
        {
            // Vector3.Angle is unsigned (0 to 180), so the y sign is restored from vec.y. For vec
            // (0,-1) the angle is 90, which gives offset (0,-size). The offset is added to the
            // thumb's start position captured in Awake, not to the live centre.
            float angle =  Vector3.Angle(vec, Vector3.right);
            Vector3 offset = Vector3.zero;
            offset.x = size * Mathf.Cos(angle * Mathf.Deg2Rad);
            if (vec.y > 0.0)
                offset.y = size * Mathf.Sin(angle * Mathf.Deg2Rad);
            else
                offset.y = -size * Mathf.Sin(angle * Mathf.Deg2Rad);

            thumbOBj.transform.position = _sourcePt + offset;
        }
        else
        {
            thumbOBj.transform.position =  dest;

        }
    }

    public void show(bool bShow)
    {
        this.gameObject.SetActive(bShow);
    }

    public void setIdle()
    {
        isPress = false;
        // The thumb glides back to centre over 0.1 s; without the cached transform it snaps to its
        // local origin instead.
        if (_transform != null)
            thumbOBj.gameObject.transform.DOMove(_transform.position, 0.1f);
        else
            thumbOBj.gameObject.transform.localPosition = Vector3.zero;

        SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick = this;
        // Idle alpha is 0.5 for the base and 0.3 for the thumb; setMain puts both back to 1.
        setAlpha(0.5f, 0.3f);
        show(true);
    }

    public void setMain()
    {
        setAlpha(1.0f, 1.0f);
        show(true);
    }

    void setAlpha(float back, float thumb)
    {
        backOBj.alpha = back;
        thumbOBj.alpha = thumb;
    }
}
