// Stand-in for NGUI's UIToggledObjects: shows its objects while the toggle on the same object is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();

    UIToggle mToggle;

    void Awake()
    {
        mToggle = GetComponent<UIToggle>();
        EventDelegate.Add(mToggle.onChange, Toggle);
    }

    void Toggle()
    {
        foreach (GameObject go in activate)
        {
            if (go != null)
            {
                go.SetActive(mToggle.value);
            }
        }
    }
}
