/*
 * Shows the auto-fire button in its idle or firing look and passes clicks on to
 * AutofireController. Awake looks up both child sprites, and setFireButtonStatus looks them up
 * again if they are still null, so a status set before Awake still finds them.
 */
using UnityEngine;

public class AutoFireView : MonoBehaviour {

    GameObject _fireButton;
    GameObject _idleSprite;
    GameObject _fireSprite;

	void Awake ()
    {
        _fireButton = gameObject;
        _idleSprite = transform.Find("IdleSprite").gameObject;
        _fireSprite = transform.Find("FireSprite").gameObject;

        UIEventListener.Get(_fireButton).onClick = delegate(GameObject go) {
            onButtonClick();
        };
	}

    public void setFireButtonStatus(AUTO_FIRE_STATUS status)
    {
        if (_idleSprite == null)
        {
            _idleSprite = transform.Find("IdleSprite").gameObject;
        }
        if (_fireSprite == null)
        {
            _fireSprite = transform.Find("FireSprite").gameObject;
        }

        // A status other than Stop or Fire hides both sprites, since each one is active only on
        // its own exact match.
        _idleSprite.SetActive(status == AUTO_FIRE_STATUS.Stop);
        _fireSprite.SetActive(status == AUTO_FIRE_STATUS.Fire);

    }

    void onButtonClick()
    {
        Debug.Log("Click Auto Fire Button.");
        AutofireController.instance.onAutoFireButtonClick();
    }
}
