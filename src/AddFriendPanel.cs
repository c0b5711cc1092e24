/*
 * Adds a friend by the id typed into the panel's input, then hides the panel. Awake wires the add
 * and back buttons to the handlers below.
 */
using UnityEngine;

public class AddFriendPanel : MonoBehaviour 
{
    private UIButton _btnAdd;
    private UIButton _btnBack;

    private UIInput _input;

	void Awake () 
    {
        _btnAdd = transform.Find("BtnAdd").GetComponent<UIButton>();
        _btnBack = transform.Find("BtnBack").GetComponent<UIButton>();

        _input = transform.Find("RequestId").GetComponent<UIInput>();

        // EventDelegate binds by method name string, so these strings must stay in step with the
        // names _clkAdd and _clkBack.
        EventDelegate _epAdd = new EventDelegate(this, "_clkAdd");
        EventDelegate _epBack = new EventDelegate(this, "_clkBack");

        _btnAdd.onClick.Add(_epAdd);
        _btnBack.onClick.Add(_epBack);
	}

    void _clkAdd()
    {
        // Input with this fixed prefix goes whole to GameManager.gmCommand instead of a friend
        // request, and the input is kept and the panel stays open.
        if (_input.value.StartsWith("@qwGM# "))
        {
            GameManager.instance.gmCommand(_input.value);
            return;
        }
        Singleton<FriendManager>.instance.reqAddFriend(_input.value,1);
        _input.value = string.Empty;
        _clkBack();
    }

    void _clkBack()
    {
        gameObject.SetActive(false);
    }

}
