/*
 * Help popup that setTextLabel opens with a localized text chosen by id; its close button
 * deactivates it again.
 */
using UnityEngine;

public class PvpHelpWindow : MonoBehaviour {

	UILabel textLabel;
	GameObject closeBtn;

    void Awake()
    {
        textLabel = transform.Find("InfoLabel").GetComponent<UILabel>();
        closeBtn = transform.Find("CloseButton").gameObject;
        UIEventListener.Get(closeBtn).onClick = delegate(GameObject go)
        {
            gameObject.SetActive(false);
        };
    }

	void Start () {

        EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_DISCONNECT, onDisconnect, 0);
    }

    void onDisconnect(int id, object parm)
    {

    }

    public void setTextLabel(int textIndex)
    {
        // The popup is activated first, and then the text for the given id is set.
        gameObject.SetActive(true);
        textLabel.text = LanguageMgr.getValue(textIndex);
    }
}
