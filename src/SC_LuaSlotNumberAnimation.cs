/*
 * Shows a number counting up from zero as a row of digit and comma sprites. LoopNumbers loads the
 * sprites once into a static array shared by every instance. It then builds a background image and
 * one hidden Image per character of the comma-formatted target, and sets the per-frame step.
 * Update adds the step each frame once bMoveOk is true, and setNumber redraws the digits. When the
 * target is reached, the callback runs and an endless scale pulse starts. With bMove set, the
 * background first flies in and fades in, and counting waits for that tween to finish.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SLua;

[CustomLuaClass]
public class SC_LuaSlotNumberAnimation : MonoBehaviour
{
    private int m_iTotalNum = 0;
    private int m_iAddNum = 2123;
    private int m_iNowNum = 0;
    private int m_iState = 0;
    private AssetBundle m_pBundle;
    private ArrayList m_oImgList = new ArrayList();
    /// <summary>
    /// Indexes 0–9 hold the digits, 10 holds the comma sprite and 11 holds the background.
    /// </summary>
    static private Sprite[] m_oNumList = new Sprite[12];
    private bool moveBg;
    private bool bMoveOk;
    private int count;
    private Image bgImg;
    private System.Action m_pCallBack;
    private string m_strArg;
    //-------------MONOBEHAVIOUR START-------------
    void Start()
    {
    }
    void Awake()
    {
        m_pBundle = API.BundleTable["slotgame"] as AssetBundle;
    }
    // Update is called once per frame
    void Update()
    {
        if (!bMoveOk)
            return;

        // A total of zero means LoopNumbers has not run yet.
        if (m_iTotalNum > 0 && m_iNowNum < m_iTotalNum)
        {
            m_iNowNum += m_iAddNum;
            // Clamping makes the last step land exactly on the total, so the equality check in
            // setNumber fires.
            if (m_iNowNum > m_iTotalNum) m_iNowNum = m_iTotalNum;
            setNumber();
        }
    }
    //--------------MONOBEHAIVOUR END--------------
    //-------------FUNCTIONS-------------        
    private void setNumber()
    {        
        string str = NumberUtil.formatAddDou(m_iNowNum.ToString());        
        int iLen = str.Length;                
        for (int i=0; i < iLen; i++)
        {
            // Image 0 is the rightmost. Character i goes to image iLen-1-i, so shorter interim
            // values are right-aligned. For a target of 12,345 and a value of 4,115, the five
            // characters fill images 4 to 0, and image 5 stays hidden.
            Image m_oImg = m_oImgList[(iLen - 1) - i] as Image;
            if (m_oImg)
            {
                m_oImg.enabled = true;
                if (str.Substring(i, 1) == ",") m_oImg.sprite = m_oNumList[10];
                else m_oImg.sprite = m_oNumList[int.Parse(str.Substring(i, 1))];
            }           
        }
        // Update stops stepping once the total is reached, so the callback and the pulse start
        // once per LoopNumbers.
        if(m_iNowNum == m_iTotalNum)
        {
            if (m_pCallBack!=null)
                m_pCallBack();
            showScale();
        }

    }
    /// <summary>
    /// Alternates between 1.2 and 1.0 over one second each. Each tween's completion starts the
    /// next, so the pulse never stops.
    /// </summary>
    void showScale()
    {
        float scale = 1.0f;
        if(m_iState == 0)
        {
            scale = 1.2f;
            m_iState = 1;
        }
        else
        {
            m_iState = 0;
        }
        LTDescr descr = LeanTween.scale(this.gameObject, new Vector3(scale, scale, scale), 1.0f);
        descr.setOnComplete(showScale);
    }
    void moveOk()
    {
        bMoveOk = true;
    }
    void onUpdate(float time)
    {
        count++;
        // Alpha is count/12, so twelve tween updates bring the background to full opacity.
        bgImg.color = new Color(bgImg.color.r, bgImg.color.g, bgImg.color.b, count * (1.0f / 12));
    }
    public void init()
    {
        m_pBundle = API.BundleTable["slotgame.ab"] as AssetBundle;
        // Loads slot_number_0 to slot_number_10 into indexes 0–10 when the bundle is found.
        for (int i = 0; i < 11; i++)
        {
            if (m_pBundle)
            {
                m_oNumList[i] = m_pBundle.LoadAsset("slot_number_" + i.ToString(), typeof(Sprite)) as Sprite;
            }
        }
        if (m_pBundle)
            m_oNumList[11] = m_pBundle.LoadAsset("slot_number_bg", typeof(Sprite)) as Sprite;
    }
    public void LoopNumbers(int iNum,bool bMove = false,System.Action callback = null)
    {
        this.moveBg = bMove;
        this.m_pCallBack = callback;

        string numStr1 = NumberUtil.formatAddDou(iNum.ToString());
        int iLen = numStr1.Length;
        if (m_oNumList[0] == null)
        {
            init();
        }

        // If the sprites still fail to load, it returns before creating any objects, and nothing
        // counts.
        if (!m_oNumList[0])
            return;
        GameObject bg = new GameObject("bg");
        bg.transform.SetParent(this.transform);
        bg.transform.localPosition = Vector3.zero;
        bg.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        bgImg = bg.AddComponent<Image>();
        bgImg.sprite = m_oNumList[11];
        bgImg.raycastTarget = false;
        bgImg.SetNativeSize();
        if (moveBg)
        {
            bgImg.color = new Color(bgImg.color.r, bgImg.color.g, bgImg.color.b, 0);
            bg.transform.localScale = new Vector3(2.5f, 2.5f, 1);
            bg.transform.localPosition = new Vector3(0, -200, 0);

            LeanTween.scale(bg, new Vector3(1.2f, 1.2f, 1), 0.2f);
            LeanTween.moveLocalY(bg, 0, 0.2f).setOnComplete(moveOk).setOnUpdate(onUpdate);
            bMoveOk = false;
        }
        else
        {
            bMoveOk = true;
        }

        // For five characters this is 5*70/2 = 175 (integer), minus 40, which is 135. Digits sit
        // at 135, 65, -5, -75 and -145, leftward from image 0.
        float start = iLen * 70 / 2 - 40;

        for (int i = 0; i < iLen; i++)
        {
            GameObject oNumObj = new GameObject("obj" + i);
            oNumObj.transform.parent = this.transform;
            Image m_oImg = oNumObj.gameObject.AddComponent<Image>();
            m_oImg.sprite = m_oNumList[0];
            m_oImg.SetNativeSize();
            m_oImg.raycastTarget = false;
            oNumObj.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            oNumObj.transform.localPosition = new Vector3(start - 70 * i, 0, 0);
            m_oImg.enabled = false;
            m_oImgList.Add(m_oImg);
        }
        // The step is a thirtieth of the target, with a minimum of 2. For 12345 the step is 411:
        // thirty steps reach 12330, and the 31st is clamped to 12345.
        m_iAddNum = iNum / 30;
        if (m_iAddNum <= 2)
            m_iAddNum = 2;
        
        // Set last: Update does nothing while the total is zero.
        m_iTotalNum = iNum;
    }
    //---------------FUNCTIONS END---------------
}
