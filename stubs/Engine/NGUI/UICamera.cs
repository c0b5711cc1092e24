// Stand-in for NGUI's UICamera: marks the camera that sees the UI; mainCamera is the camera of the first one enabled.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static List<UICamera> list = new List<UICamera>();

    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera cam in list)
            {
                if (cam != null)
                {
                    return cam.GetComponent<Camera>();
                }
            }
            return null;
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
}
