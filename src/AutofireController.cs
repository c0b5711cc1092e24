/*
 * Tracks the auto-fire button state and mirrors each change onto a sibling AutoFireView component.
 * Awake registers the static instance, makes sure the view exists and starts in Stop. A click
 * sends START_AUTO or STOP_AUTO to ShootManager but does not change the state itself.
 */
using UnityEngine;

public class AutofireController : MonoBehaviour {
    public static AutofireController instance;
    private AutoFireView autoFireViewScript;

    private AUTO_FIRE_STATUS _fireButtonStatus;
    public AUTO_FIRE_STATUS FireButtonStatus
    {
        get
        {
            return _fireButtonStatus;
        }
        set
        {
            // Equal values return early, so the view is only updated on real changes.
            if (_fireButtonStatus == value) return;
            _fireButtonStatus = value;
            
            // Awake adds a view without keeping a reference to it, so the reference is fetched
            // here on first use.
            if (autoFireViewScript == null) {
                autoFireViewScript = gameObject.GetComponent<AutoFireView>();
            }
            
            autoFireViewScript.setFireButtonStatus(_fireButtonStatus);
        }
    }

	void Awake () {
		instance = this;
        autoFireViewScript = gameObject.GetComponent<AutoFireView>();
        
        if (autoFireViewScript == null) {
            gameObject.AddComponent<AutoFireView>();
        }

        FireButtonStatus = AUTO_FIRE_STATUS.Stop;
	}

    public void onAutoFireButtonClick() {
        if (_fireButtonStatus == AUTO_FIRE_STATUS.Stop) {
            ShootManager.onEvent(ShootMgrTools.EVENT.START_AUTO, null);
        } else if (_fireButtonStatus == AUTO_FIRE_STATUS.Fire) {
            ShootManager.onEvent(ShootMgrTools.EVENT.STOP_AUTO, null);
        }
    }
	
}
