using UnityEngine;

/// <summary>
/// 合理摆放用, 方便统一修改, 以后所有界面都继承该类
/// </summary>
public class QwPanel : MonoBehaviour
{
    /// <summary>
    /// Base panel that shows or hides itself by toggling its own GameObject.
    /// </summary>
    protected GameObject _closeButton;
    protected GameObject _backButton;

    public QwPanel()
    {
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void closePanel()
    {
        // Deactivating also stops Update and coroutines on this object and its children.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void showPanel()
    {
        gameObject.SetActive(true);
    }
}
