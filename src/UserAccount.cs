using UnityEngine;

public class UserAccount : MonoBehaviour {
    public UILabel moneyLabel;
    public UILabel goldLabel;
    public UILabel ticketLabel;
    void Start()
    {
        // The handler is removed in OnDestroy, so HallManager does not keep a reference to this
        // component after it is destroyed.
        HallManager.instance.onUserInfoChanged += this.updateAccountUI;
    }
    
    void OnDestroy()
    {
        HallManager.instance.onUserInfoChanged -= this.updateAccountUI;
    }

    public void updateAccountUI()
    {
        // All three balances are formatted by HallWindow, which must already exist when user info
        // changes.
        goldLabel.text = HallWindow.Instance.uintToString(Global.userInfo.coin);
        moneyLabel.text = HallWindow.Instance.uintToString(Global.userInfo.money);
        ticketLabel.text = HallWindow.Instance.uintToString(Global.userInfo.ticket);
    }

    
}
