/*
 * Scrolls an announcement line across a window and repeats it while the repeat flag stays set.
 * showAnnoucement sets that flag, places the parent and toggles the window. show picks the text,
 * lays out up to three labels and starts a linear tween of the container. When the tween
 * completes, onTweenEnd clears the busy flag and calls show again if the flag is still set.
 * _isShowing stops a second tween from starting during a pass, and the labels are looked up in
 * OnEnable.
 */
using UnityEngine;
using DG.Tweening;

public class AnnoucementManager:SingletonMonoBehavior<AnnoucementManager> {
	public GameObject window;
    public GameObject container;
    public GameObject annouceIcon;
    private UILabel textLabel;
    private UILabel textLabel2;
    private UILabel textLabel3;
    private bool _isShowing = false;
    private bool _bShow = false;
    public float tweenTime = 12.0f;
    public float waitTime = 0.5f;
    private string _defaultText = LanguageMgr.getValue(130087);
    private Vector3 from = new Vector3(385, 0, 0);
    private Vector3 to = Vector3.zero;
    private Color _label2gradientBottom1 = new Color(8 / 255.0f, 227 / 255.0f, 0 / 255.0f, 255 / 255.0f);
    private Color _label2gradientTop1 = new Color(206 / 255.0f, 1.0f, 34 / 255.0f, 1f);
    private Color _label2gradientBottom2 = new Color(1.0f, 0 / 255.0f, 0 / 255.0f, 1f);
    private Color _label2gradientTop2 = new Color(1f, 121 / 255.0f, 0 / 255.0f, 255 / 255.0f);
    private bool _isTop = true;
    public Vector3 pos = Vector3.zero;
    void OnEnable()
    {
        textLabel = transform.Find("Window/Container/TextLabel").GetComponent<UILabel>();
        textLabel2 = transform.Find("Window/Container/TextLabel2").GetComponent<UILabel>();
        textLabel3 = transform.Find("Window/Container/TextLabel3").GetComponent<UILabel>(); ;
    }
    // Use this for initialization
    public void Start () {
        // Picks the fallback text once, then keeps the window hidden until showAnnoucement(true)
        // is called.
        if (!GameManager.instance.getNewControlFlag())
        {
            _defaultText = LanguageMgr.getValue(130469);
        }

        window.SetActive(false);
	}

    private void show()
    {
        if (_isShowing)
        {
            return;
        }
        // Exchange messages take priority over ordinary broadcasts, and the fallback text is used
        // only when both are null or empty.
        string text = Singleton<BroadcastManager>.instance.getShowExchangeMsg();
        if (string.IsNullOrEmpty(text))
        {
            text = Singleton<BroadcastManager>.instance.getShowMsg();
        }

        if (string.IsNullOrEmpty(text))
        {
            text = _defaultText;
        }

        _isShowing = true;

        // '|' splits the text into segments for side-by-side labels. Two segments color the second
        // label with the first gradient pair and three segments use the second pair; any other
        // count shows only the first segment.
        var txts = text.Split('|');

        if (textLabel == null)
        {
            return;
        }
        
        textLabel.text = txts[0];
        if (txts.Length == 2)
        {
            textLabel2.text = txts[1];
            textLabel3.text = string.Empty;
            // Each extra label starts where the previous one ends, found by adding label widths to
            // the first label's x.
            textLabel2.transform.localPosition = new Vector3(textLabel.width + textLabel.transform.localPosition.x, textLabel.transform.localPosition.y);
            textLabel2.gradientBottom = _label2gradientBottom1;
            textLabel2.gradientTop = _label2gradientTop1;
            textLabel2.applyGradient = true;
        }
        else if (txts.Length == 3)
        {
            textLabel2.text = txts[1];
            textLabel3.text = txts[2];
            textLabel2.transform.localPosition = new Vector3(textLabel.width + textLabel.transform.localPosition.x, textLabel.transform.localPosition.y);
            textLabel3.transform.localPosition = new Vector3(textLabel.width + textLabel2.width + textLabel.transform.localPosition.x, textLabel.transform.localPosition.y);
            textLabel2.gradientBottom = _label2gradientBottom2;
            textLabel2.gradientTop = _label2gradientTop2;
            textLabel2.applyGradient = true;
        }
        else
        {
            textLabel2.text = string.Empty;
            textLabel3.text = string.Empty;
        }

        var textWidth = textLabel.width + textLabel2.width + textLabel3.width;
        // The end x carries the whole text past the left edge. With widths 300, 120 and 0 the
        // target is -387 - 420 = -807, so the container travels 1192 units from 385 in tweenTime
        // seconds.
        to = new Vector3(-387 - textWidth, 0, 0);

		container.transform.localPosition = from;


		var sequence = DG.Tweening.DOTween.Sequence();
		// SetUpdate(true) makes the tween ignore Time.timeScale, and its completion callback
		// drives the repeat loop.
		sequence.Append (SC_Tween.DOLocalMoveX(container.transform, to.x, tweenTime, false).SetUpdate(true).SetEase(Ease.Linear).OnComplete(onTweenEnd));

	}

	public void showAnnoucement(bool bshow,bool isTop)
    {
        _bShow = bshow;
        setPos(isTop);
        // With bshow false the running pass is not cut short; onTweenEnd sees the cleared flag and
        // starts no new pass.
        window.SetActive(bshow);
        if (bshow)
        {
            show();
        }
	}


	void onTweenEnd()
    {
        
        _isShowing = false;
        if (_bShow)
        {
            show();
        }

    }



    private void setPos(bool isTop)
    {
        if (!isTop)
        {
            // When not on top, the parent moves to the offset stored in the singleton's pos field;
            // when on top, it returns to the origin.
            this.transform.parent.localPosition = SingletonMonoBehavior<AnnoucementManager>.instance.pos;
        }
        else
        {
            this.transform.parent.localPosition = Vector3.zero;
        }

        _isTop = isTop;
    }
}
