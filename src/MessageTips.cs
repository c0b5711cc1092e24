/*
 * Shows one temporary text banner on a UI canvas. The banner slides in, waits two seconds, then
 * slides out while fading, and is then destroyed. A static entry point creates one shared instance
 * on first use and passes each call to Init, so a new message replaces any banner still showing.
 * Tween callbacks run in order: Init, then onComplete, then onComplete1, with onUpdate setting the
 * alpha during the fade. The background sprite comes from an asset bundle that is cached after the
 * first lookup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SLua;

[CustomLuaClass]
public class MessageTips {
    /// <summary>
    /// The one shared instance, so this entry point keeps at most one banner alive.
    /// </summary>
    private static MessageTips m_pInstance         = null;
    private GameObject      m_pBanner               = null;
    private AssetBundle     m_pBundle               = null;
    private int             fadeStep                = 0;
    private int             m_iType                 = 0;
    /// <summary>
    /// Type 1 moves the banner up from below, and any other type slides it in sideways. If no
    /// parent is given, the banner goes under the object tagged "UI".
    /// </summary>
    public static void showBanner(string pMessage , Color color , string baseBundle , int type , GameObject parent = null)  {
        if (m_pInstance == null)    {
            m_pInstance     = new MessageTips();
        }
        m_pInstance.Init(pMessage , color , baseBundle , type, parent);
    }
    void Init(string pMessage , Color color , string baseBundle , int type, GameObject parent = null)    {

        // Kills the old banner's tweens before destroying it, so they stop acting on the shared
        // m_pBanner. fadeStep is reset because onUpdate adds to it.
        if (m_pBanner)  {
            SC_Tween.DOKill(m_pBanner.transform, false);
            m_pBanner.GetComponent<CanvasGroup>().DOKill(false);
            Object.DestroyImmediate(m_pBanner);
            m_pBanner 	= null;
            fadeStep 	= 0;
        }

        m_pBanner 	= new GameObject("MessageTips");
        if (parent == null) {
            m_pBanner.transform.SetParent(GameObject.FindWithTag("UI").transform);
        }else{
            m_pBanner.transform.SetParent(parent.transform);
        }
        
        m_pBanner.transform.localScale = Vector3.one;
        if (type == 1) {
            m_pBanner.transform.localPosition   = new Vector3(0 , -150 , 0);
        }else{
             m_pBanner.transform.localPosition   = new Vector3(200 , 0 , 0);
        }
        // The bundle is read only while m_pBundle is unset, so later calls ignore baseBundle.
        if (!m_pBundle)
            m_pBundle = (API.BundleTable[baseBundle] as AssetBundle);
        
        m_iType             = type;
        Image msgBg         = m_pBanner.AddComponent<Image>();

        msgBg.sprite        = m_pBundle.LoadAsset("MessageTips.png", typeof(Sprite)) as Sprite;

        msgBg.rectTransform.sizeDelta   = new Vector2(msgBg.sprite.texture.width , msgBg.sprite.texture.height);
        msgBg.preserveAspect                = true;

        GameObject msg      = new GameObject("txt");
        msg.transform.SetParent(m_pBanner.transform);
        msg.transform.localPosition = Vector3.zero;
        msg.transform.localScale    = Vector3.one;
        Text msgTxt         = msg.AddComponent<Text>();
        msgTxt.color        = color;
        msgTxt.font         = Font.CreateDynamicFontFromOSFont("Arial" , 40);
        msgTxt.alignment    = TextAnchor.MiddleCenter;
        msgTxt.resizeTextMaxSize = 35;
        msgTxt.resizeTextForBestFit = true;
        msgTxt.text         = pMessage;
        // The text box is 100 wider than the background and the same height. Best-fit shrinks the
        // text to size 35 or smaller.
        msg.transform.GetComponent<RectTransform>().sizeDelta    = new Vector2(msgBg.rectTransform.sizeDelta.x + 100, msgBg.rectTransform.sizeDelta.y);
        // The banner ignores input, and this group supplies the alpha that onUpdate sets.
        CanvasGroup cg      = m_pBanner.AddComponent<CanvasGroup>();
        cg.interactable     = false;
        cg.blocksRaycasts   = false;
        Tweener tween = null;

        // Entry moves to the origin, either y from -150 in 0.3s or x from 200 in 0.4s.
        if (type == 1) {
            SC_Tween.DOLocalMoveY(m_pBanner.transform, 0 , 0.3f, false).OnComplete(onComplete);
        }else{
            SC_Tween.DOLocalMoveX(m_pBanner.transform, 0 , 0.4f, false).OnComplete(onComplete);
        }
        
    }
   
    /// <summary>
    /// Runs when the entry ends, and uses m_iType from the most recent Init.
    /// </summary>
    void onComplete()   {

        if (m_iType == 1) {
            SC_Tween.DOLocalMoveY(m_pBanner.transform, 150 , 0.25f, false).SetDelay(2f);
        }else{
            SC_Tween.DOLocalMoveX(m_pBanner.transform, -200 , 0.35f, false).SetDelay(2f);
        }

        Tweener tween       = null;
        CanvasGroup cg      = m_pBanner.GetComponent<CanvasGroup>();
       // When the fade finishes, onComplete1 destroys the banner. onUpdate runs on each tween
       // update.
       if (m_iType == 1) {
            tween = SC_Tween.DOFade(cg, 0 , 0.3f).OnComplete(onComplete1).OnUpdate(onUpdate).SetDelay(2f);
        }else{
             tween = SC_Tween.DOFade(cg, 0 , 0.4f).OnComplete(onComplete1).OnUpdate(onUpdate).SetDelay(2f);
        }
        
    }

    /// <summary>
    /// Clearing the reference lets the next Init skip the kill-and-destroy step.
    /// </summary>
    void onComplete1() {
        Object.DestroyImmediate(m_pBanner);
        m_pBanner   = null;
        fadeStep    = 0;
    }

    void onUpdate() {
        if (m_pBanner) {
            CanvasGroup cg  = m_pBanner.GetComponent<CanvasGroup>();
            if (cg) {
                fadeStep ++;
                // Alpha falls by 0.083333334 per update, no matter how much time has passed. After
                // 6 updates it is 1 - 0.5 = 0.5.
                cg.alpha    = 1 - 0.083333334f * fadeStep;
            }
        }
    }

}
