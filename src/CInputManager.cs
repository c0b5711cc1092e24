/*
 * Selects which of the two on-screen joysticks is active (right, left or none) and stores that
 * choice in PlayerPrefs under "RockerOpenFlag". readConfig turns the stored int back into a
 * JOYSTICK_TYPE and applies it through setJoystick, which writes the value back, so the preference
 * and the visible sticks stay in step.
 */
using System;
using UnityEngine;

[Serializable]
public class CInputManager
{
    public enum JOYSTICK_TYPE
    {
        NULL,
        RIGHT,
        LEFT,
    }

    public ScreenClick _screenClick;
    public FishJoystick _leftJoystick;
    public FishJoystick _rightJoystick;

    private JOYSTICK_TYPE _joyStickType = JOYSTICK_TYPE.RIGHT;
    public JOYSTICK_TYPE joyStickType
    {
        get { return _joyStickType; }
    }

    public FishJoystick curJoystick { get; set; }

    public void setJoystick(JOYSTICK_TYPE type)
    {
        if (type == JOYSTICK_TYPE.RIGHT)
        {
            curJoystick = _rightJoystick;
            _rightJoystick.setIdle();
            _leftJoystick.show(false);
        }
        else if (type == JOYSTICK_TYPE.LEFT)
        {
            curJoystick = _leftJoystick;
            _leftJoystick.setIdle();
            _rightJoystick.show(false);
        }
        else
        {
            curJoystick = null;
            _rightJoystick.show(false);
            _leftJoystick.show(false);
        }
        _joyStickType = type;

        // Saved as the enum's integer, so the 0, 1 and other mapping in readConfig depends on the
        // declared order NULL, RIGHT, LEFT.
        PlayerPrefs.SetInt("RockerOpenFlag", (int)_joyStickType);
    }

    public void readConfig()
    {
        int v = PlayerPrefs.GetInt("RockerOpenFlag", 0);//默认值0在允许切换的枚举中，因此保留这个

        // Any stored value other than 0 or 1, including 2, ends up as LEFT.
        if (v == 0)
            _joyStickType = JOYSTICK_TYPE.NULL;
        else if (v == 1)
            _joyStickType = JOYSTICK_TYPE.RIGHT;
            else
            _joyStickType = JOYSTICK_TYPE.LEFT;

        setJoystick(_joyStickType);
    }
}
