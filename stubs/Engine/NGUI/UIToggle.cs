// Stand-in for NGUI's UIToggle: a checkbox or, with a group number, a radio button; changing its value runs
// onChange, as does its start, and switching one on switches the others of its group off.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    // The enabled toggles, among which a group is kept to one switched on.
    static List<UIToggle> list = new List<UIToggle>();

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            // The one toggle on in a group stays on until another of the group is switched on.
            if (group == 0 || value)
            {
                Set(value);
            }
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    // As NGUI's, a toggle sends its start state to its listeners once, when it starts.
    void Start()
    {
        EventDelegate.Execute(onChange);
    }

    void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    void Set(bool state)
    {
        if (mIsActive == state)
        {
            return;
        }
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other.group == group)
                {
                    other.Set(false);
                }
            }
        }
        mIsActive = state;
        EventDelegate.Execute(onChange);
    }
}
