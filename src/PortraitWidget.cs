/*
 * A portrait picker. Start wires each sprite in portraitList to _clkPortrait with its index. A
 * click raises the chosen sprite by 0.05 with iTween, lowers the previously raised one, and
 * records the sprite name in _data for the base class. setPortrait applies _data to the hall
 * window and info panel, drops the raised sprite back and clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class PortraitWidget : AccountWidgetBase
{
    public static PortraitWidget instance;

    public List<UISprite> portraitList = new List<UISprite>();

    private UISprite _curPortrait;
    private void Awake()
    {
        instance = this;
        initButton();
        closePanel();
    }
    void Start()
    {
        _type = (uint)AccountType.Account_Portrait;
        int index = 0;
        foreach (UISprite sprite in portraitList)
        {
            // A per-iteration copy is needed because the lambda would otherwise capture the shared
            // index, so every click would see the final count.
            int tmp = index;
            UIEventListener.Get(sprite.gameObject).onClick = delegate(GameObject g)
            {
                _clkPortrait(tmp);
            };
            index++;
        }
    }
    private void _clkPortrait(int index)
    {
        float offsetY = 0.05f;
        if (_curPortrait == null)
        {
            _curPortrait = portraitList[index];
            iTween.MoveBy(_curPortrait.gameObject, new Vector3(0, offsetY, 0), 0.3f);
        }
        else if (_curPortrait != portraitList[index])
        {
            iTween.MoveBy(_curPortrait.gameObject, new Vector3(0, -offsetY, 0), 0.3f);
            _curPortrait = portraitList[index];
            iTween.MoveBy(_curPortrait.gameObject, new Vector3(0, offsetY, 0), 0.3f);
        }
        // Clicking the already raised portrait moves nothing but still reassigns _data.
        _data = _curPortrait.spriteName;
    }

    public void setPortrait()
    {
        HallWindow.Instance.setPortrait(_data);
        InfoShowPanel.instance.setPortrait(_data);
        if (_curPortrait != null)
        {
            iTween.MoveBy(_curPortrait.gameObject, new Vector3(0, -0.05f, 0), 0.3f);
        }
        _curPortrait = null;
    }
}
