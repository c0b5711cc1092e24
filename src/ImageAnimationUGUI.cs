/*
 * Plays a frame animation in one of two modes. With isImage it shows frames taken from Image
 * components on a UI Image; otherwise it shows GUITexture assets on a RawImage. Frame arrays
 * loaded from a bundle or a Resources folder are cached in a static table keyed by name and shared
 * by all instances. Update advances one frame every m_sep seconds through show. When a run does
 * not loop, show holds the last frame for a number of extra steps derived from totalPlayCount,
 * then hides the object and schedules its destruction.
 */
using UnityEngine;
using System.Collections;
using SLua;
using UnityEngine.UI;

[CustomLuaClass]
public class ImageAnimationUGUI : UnityEngine.MonoBehaviour
{
    public Image[] m_sprites;               //图片
    public GUITexture[] m_Textures;           //图片
    private Image m_Image;
    private RawImage m_RawImage;

    /// <summary>
    /// Shared by every instance and not cleared anywhere shown. Both bundle names and Resources
    /// folders are keys, holding Image[] or GUITexture[] arrays respectively.
    /// </summary>
    private static Hashtable allSprite = new Hashtable();
    public string SpriteAnimalDirc = string.Empty;        //动画图片文件

    public float m_sep = 0.04f;             //播放间隔 单位：秒

    private float m_delta;

    public int m_curFrame;					//当前帧索引
    /// <summary>
    /// Counts whichever array matches isImage.
    /// </summary>
    public int FrameCount { get { return isImage ? m_sprites.Length : m_Textures.Length; } }  //动画帧总数

    public string BaseBundleName = string.Empty;    //bundlename 通过loadfromfile加载
    private AssetBundle m_pBundle = null;

    public int totalPlayCount = 20;   //总播放次数：如果图片太少，则补充
    public bool isImage = true;      //是否播放ui #bundle  Resources使用
    public bool isLoop = true;       //是否循环播放
    int repeatPlay = 1;    //少量播放重复播 当动画播放一次的时候的次录
    int delayPlay = 1;     //单次播放延时播放
    public bool startPlay = true;
    public bool playedDestroy = true;

    public float delayDestroy = 0.2f;    //播放一次之后延时销毁


    public void setBundleName(string strName)
    {
        // An empty name blanks the current sprite and leaves the frames and frame index unchanged.
        if (strName == string.Empty)
        {
            if (m_Image != null)
                m_Image.sprite = null;

            return;
        }

        BaseBundleName = strName;

        if (allSprite.ContainsKey(BaseBundleName))
        {
            m_sprites = (UnityEngine.UI.Image[])allSprite[BaseBundleName];
        }else
        {
            // If the bundle is not in API.BundleTable, the method returns with the previous frames
            // still in place.
            m_pBundle = API.BundleTable[BaseBundleName] as AssetBundle;
            if (!m_pBundle)
                return;

            m_sprites = null;

            GameObject[] bundleGo = m_pBundle.LoadAllAssets<GameObject>();

            m_sprites = new UnityEngine.UI.Image[bundleGo.Length];

            for (int i = 0; i < bundleGo.Length; i++)
            {
                // Each GameObject in the bundle supplies one frame through its Image component.
                m_sprites[i] = bundleGo[i].GetComponent<UnityEngine.UI.Image>();
            }


            allSprite.Add(BaseBundleName, m_sprites);

        }
      
        // Frame 0 is shown at once, even when startPlay is false. repeatPlay is not recalculated
        // for the new frame count.
        m_curFrame = 0;
        show(m_curFrame);
    }

    //初始化
    private void Start()
    {
        //UI 动画
        if (isImage)//UI 动画
        {

            // Reuses an Image already on the object and adds one only when none exists.
            if (m_Image == null)
            {
                Image bg = this.gameObject.GetComponent<Image>();
                if (bg == null)
                {
                    m_Image = this.gameObject.AddComponent<Image>();
                }
                else {
                    m_Image = bg;
                }
            }

            if (m_sprites.Length > 0 && m_sprites.Length < totalPlayCount) {
                // Sets how many end-of-run steps the last frame is held. For example, 6 frames
                // with totalPlayCount 20 give 20/6 + 1 = 4.
                repeatPlay = totalPlayCount / m_sprites.Length + 1;
            }

        }
        else //贴图
        {
            //声明变量
            if (m_RawImage == null)
            {
                RawImage bg = this.gameObject.GetComponent<RawImage>();
                if (bg == null)
                {
                    m_RawImage = this.gameObject.AddComponent<RawImage>();
                }else
                {
                    m_RawImage = bg;
                }
            }


            //读取导入图片。

            if (SpriteAnimalDirc.Trim() != string.Empty)
            {
                if (allSprite.ContainsKey(SpriteAnimalDirc))
                {
                    m_Textures = (GUITexture[])allSprite[SpriteAnimalDirc];
                }
                else {
                    m_Textures = Resources.LoadAll<GUITexture>(SpriteAnimalDirc);
                    allSprite.Add(SpriteAnimalDirc, m_Textures);
                }
            }

            // With no textures, Start returns before the first frame is shown.
            if (m_Textures.Length == 0)
                return;

            if (m_Textures.Length < totalPlayCount) {
                repeatPlay = totalPlayCount / m_Textures.Length +1;
            }
        }

        
        if (startPlay) {
            show(m_curFrame);
        }
    }

    public void SetStartPlay(bool isPlay)
    {
        startPlay = isPlay;
    }

    //播放某帧
    public void show(int frame)
    {

        

        // Reached only without looping, because Update wraps the index when isLoop is true. Each
        // step past the end shows the last frame and raises delayPlay. With repeatPlay 4, the
        // fourth such step ends playback.
        if (frame >= FrameCount)
        {
            frame = FrameCount - 1;
            m_curFrame = frame;

            if (delayPlay >= repeatPlay)
            {
                // Without playedDestroy, the last frame keeps being shown on every step.
                if (playedDestroy) {
                    StopAnimaltion();
                    //播放完成之后销毁
                    FrameDelayCall.AddTime(() =>
                    {
                        // Unity's overloaded null check catches an object that was already
                        // destroyed in the meantime.
                        if (this.gameObject != null)
                        {
                            GameObject.Destroy(this.gameObject);
                        }

                    }, delayDestroy, 1, null);
                }
            }
            else {
                delayPlay++;
            }
        }

        if (isImage && m_Image != null)
        {
            m_Image.sprite = m_sprites[frame].sprite;
            m_Image.SetNativeSize();
        }
        else if (!isImage)
        {
            m_RawImage.texture = m_Textures[frame].texture;
            m_RawImage.SetNativeSize();
        }
    }

    public void StopAnimaltion()
    {
        startPlay = false;
        m_curFrame = 0;
        this.gameObject.SetActive(false);
    }

    //播放贴图动画
    private void Update()
    {
        if (startPlay && FrameCount > 0)
        {
            m_delta += Time.deltaTime;
            if (m_delta > m_sep)
            {
                // The remainder is dropped. At 60 fps with m_sep 0.04, a frame change therefore
                // needs three frames, about 0.05 seconds.
                m_delta = 0;
                m_curFrame++;

                if (m_curFrame >= FrameCount && isLoop)
                {
                    m_curFrame = 0;
                }

                show(m_curFrame);
            }
        }
    }
}
