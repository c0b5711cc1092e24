/*
 * Tints every SpriteRenderer under the fish with a hurt colour, then fades back to white over
 * about one second. onHurt sets BEGIN, and that setter applies the tint, enables the component and
 * moves on to DOING. Update blends toward white each frame until the time limit passes. END then
 * restores white and disables the component, which stops Update until the next hurt.
 */
using UnityEngine;

public class FishColor : MonoBehaviour {
    private SpriteRenderer[] _theList = null;
    private COLOR_STATE _state = COLOR_STATE.IDIE;
    private float _stateTime = 0f;
    private float MAX_CHG_COLOR = 1f;
    private static Color _hurtColor = new Color(0.6039216f, 0.29803923f, 0.29803923f);
    private int _objCount = 0;

    // Use this for initialization
	void Start () {
        // Renderers are gathered once. Any added later are not tinted.
        _theList = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
        _objCount = _theList.Length;
    }

    private COLOR_STATE state
    {
        get
        {
            return _state;
        }
        set
        {
            if (value == COLOR_STATE.END)
            {
                // The component is disabled, so Update stops running until the next BEGIN.
                base.enabled = false;
                setColor(Color.white);
            }
            else if (value == COLOR_STATE.BEGIN)
            {
                base.enabled = true;
                setColor(_hurtColor);
                // BEGIN itself is never stored. The recursive set stores DOING and stamps the
                // time, so a repeated hurt restarts the fade from full tint.
                state = COLOR_STATE.DOING;
                return;
            }
            _state = value;
            _stateTime = Time.time;
        }
    }

    private void setColor(Color color)
    {
        // Returns without tinting until Start has filled the list, which includes the frame in
        // which the component is first added and hurt.
        if (_theList == null || _theList.Length == 0)
        {
            return;
        }
        for (int i = 0; i < _objCount; i++) {
            _theList[i].color = color;
        }
    }

    /// <summary>
    /// 运行时描述
    /// </summary>
	void Update () {
        if (state == COLOR_STATE.DOING) {
            if (Time.time - _stateTime > MAX_CHG_COLOR)
            {
                state = COLOR_STATE.END;
            }
            else
            {
                // Elapsed seconds serve directly as the blend factor, and with a one-second limit
                // they stay between 0 and 1. Half a second after a hurt the colour is midway
                // between the tint and white.
                setColor(Color.Lerp(FishColor._hurtColor, Color.white, (Time.time - _stateTime)));
            }
        }
	}

    public void onHurt()
    {
        state = COLOR_STATE.BEGIN;
    }

    private enum COLOR_STATE
    {
        IDIE = 0,
        BEGIN = 1,
        DOING = 2,
        END = 3
    }
}
