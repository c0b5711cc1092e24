/*
 * Switches the game scene on and off. When shown and the saved guide step lies between the gift
 * and fire steps, it starts a guide whose callback fires the player's gun once. Hiding it also
 * hides the donate window and online gift panel and leaves the spawner's scene, and Leave shows
 * the hall first.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameWindow gameWindow;
    private static GameController instance;
    public static GameController Instance
    {
        get
        {
            return GameController.instance;
        }
    }

    public GameController()
    {
    }
    void Awake()
    {
        instance = this;
    }
    public void Show(bool visible)
    {
        gameObject.SetActive(visible);
        if (visible == true)
        {
            gameWindow.Show(true);

            // The step is kept in PlayerPrefs under "step", which NewerGuide.hide writes.
            int step = PlayerPrefs.GetInt("step", 0);
            if (step >= (int)Global.GUIDE_STEP.GIFT && step < (int)Global.GUIDE_STEP.FIRE)
            {
                setGuide();
            }
        }
        else
        {
            DonateWindow.instance.show(false);
            Spawner.instance.leaveScene();
            if (OnlineGiftPanel.instance != null)
            {
                OnlineGiftPanel.instance.showPanel(false);
            }
        }
    }
    public void Leave()
    {
        HallController.Instance.Show(true);
        Show(false);
    }

    public void setGuide()
    {
        NewerGuide.instance.setGuide(Vector3.zero, new Vector3(-200, -120, 0), new Vector3(300, 0, 0), LanguageMgr.getValue(130021), (int)Global.GUIDE_STEP.GIFT + 1, newerGuide);
    }
    public void newerGuide()
    {
        // Falls back to the gun object at the local seat. If neither is found, the callback does
        // nothing.
        Gun gun = FireMgr.Instance.GetMyGun();
        if (gun == null)
        {
            GameObject temp = FireMgr.Instance.GetGun(Singleton<SceneManager>.instance.mySeat);
            if (temp != null)
            {
                gun = temp.GetComponent<Gun>();
            }
        }
        if (gun != null)
        {
            gun.MainShoot();
        }
    }
}
