// Stand-in for NGUI's UIInput: a text field whose value shows in its label and runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null)
            {
                value = "";
            }
            if (mValue != value)
            {
                mValue = value;
                if (label != null)
                {
                    label.text = value;
                }
                EventDelegate.Execute(onChange);
            }
        }
    }
}
