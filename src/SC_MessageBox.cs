using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's message box: a message and one or two buttons. A button closes the box and then
/// calls its callback with its argument.
/// </summary>
public static class SC_MessageBox
{
    /// <summary>
    /// The background is MessageBox.png of baseBundle. A null cancelText shows the OK button only;
    /// a null parent puts the box under the object tagged UI, as MessageTips does.
    /// </summary>
    public static void show(string msg, Color color, string baseBundle, string okText, Action<object> okCall, object okArg,
        string cancelText, Action<object> cancelCall, object cancelArg, GameObject parent)
    {
        GameObject box = new GameObject("SC_MessageBox");
        if (parent == null)
        {
            box.transform.SetParent(GameObject.FindWithTag("UI").transform);
        }
        else
        {
            box.transform.SetParent(parent.transform);
        }
        box.transform.localPosition = Vector3.zero;
        box.transform.localScale = Vector3.one;

        Image bg = box.AddComponent<Image>();
        AssetBundle bundle = API.BundleTable[baseBundle] as AssetBundle;
        if (bundle)
        {
            bg.sprite = bundle.LoadAsset("MessageBox.png", typeof(Sprite)) as Sprite;
        }

        addText(box, "txt", msg, color);
        addButton(box, "ok", okText, okCall, okArg);
        if (cancelText != null)
        {
            addButton(box, "cancel", cancelText, cancelCall, cancelArg);
        }
    }

    private static Text addText(GameObject box, string name, string text, Color color)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(box.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        Text txt = go.AddComponent<Text>();
        txt.color = color;
        txt.alignment = TextAnchor.MiddleCenter;
        txt.text = text;
        return txt;
    }

    private static void addButton(GameObject box, string name, string text, Action<object> call, object arg)
    {
        Text label = addText(box, name, text, Color.white);
        // Clicks reach the box through UIEventListener, as they reach every window of this client.
        UIEventListener.Get(label.gameObject).onClick = delegate (GameObject go)
        {
            GameObject.Destroy(box);
            if (call != null)
            {
                call(arg);
            }
        };
    }
}
