/*
 * Runs a five-column, three-row slot machine reel view in Unity UI. Lua supplies the spin results,
 * and this code handles the win tiers and the bonus and free-spin flow. Init loads icon sprites
 * and win prefabs from asset bundles and slides the machine in. onStart then spins each column as
 * a pair of strips, and LeanTween moves each strip down 476 units per step. onShowMove counts
 * steps per strip until the strip lands on the cells of the Lua result table set through
 * setResult. When every strip has stopped, showStop draws the winning paylines, picks a plain, big
 * or mega win display, and chains into bonus, free-spin or auto-spin steps through delayed calls.
 * Lua is called back by name through the SC_LuaBehaviour found in Init, and long presses and
 * auto-spin waits are counted in frames in Update.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SLua;
using LuaInterface;

/// <summary>
/// CustomLuaClass is the SLua attribute that exports this class to Lua, so its public methods such
/// as Init, onStart, setResult and startBonus can be called from scripts.
/// </summary>
[CustomLuaClass]
public class SC_LuaSlotGame : MonoBehaviour {
	
	/// <summary>
	/// ROW_MAX is used as the column count: strip indices 0 to 4 hold one strip per column, and
	/// adding ROW_MAX gives that column's second strip. LINE_MAX is the three cells Image1 to
	/// Image3 of each strip.
	/// </summary>
	private int ROW_MAX = 5;
	private int LINE_MAX = 3;
	/// <summary>
	/// Icon sprites indexed by cell id. Init fills only entries 0 to 11, from icon_1 to icon_12, so
	/// cell id N is drawn with sprite icon_(N+1).
	/// </summary>
	private Sprite[] m_oList = new Sprite[15];
	/// <summary>
	/// Base step count before a strip may stop. onShowMove adds twice a per-column offset to it,
	/// and onStart resets it to 6.
	/// </summary>
	private int m_iStartNum = 6;
	private int MAX_LINE_NUM = 25;
	private Vector3[] m_oLinePos = new Vector3[]{
		new Vector3(0,140,0),
		new Vector3(0,0,0),
		new Vector3(0,-140,0),
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		
		new Vector3(0,85,0),		
		new Vector3(0,-85,0),
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		
		new Vector3(0,0,0),
		new Vector3(0,85,0),
		new Vector3(0,-85,0),
		new Vector3(0,85,0),
		new Vector3(0,-85,0),
		
		new Vector3(0,85,0),
		new Vector3(0,-85,0),
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		new Vector3(0,0,0)
	};
	/// <summary>
	/// Tint for each of the 25 paylines, indexed by line number minus one in showLine.
	/// </summary>
	private Color[] m_oColorList = new Color[]{
		new Color(254.0f/255.0f,209.0f/255.0f,54.0f/255.0f),
		new Color(137.0f/255.0f,227.0f/255.0f,20.0f/255.0f),
		new Color(172.0f/255.0f,65.0f/255.0f,255.0f/255.0f),
		new Color(66.0f/255.0f,255.0f/255.0f,106.0f/255.0f),
		new Color(66.0f/255.0f,159.0f/255.0f,255.0f/255.0f),
		new Color(255.0f/255.0f,66.0f/255.0f,164.0f/255.0f),
		new Color(255.0f/255.0f,66.0f/255.0f,84.0f/255.0f),
		new Color(255.0f/255.0f,186.0f/255.0f,66.0f/255.0f),
		new Color(97.0f/255.0f,66.0f/255.0f,255.0f/255.0f),
		new Color(66.0f/255.0f,226.0f/255.0f,255.0f/255.0f),
		new Color(240.0f/255.0f,195.0f/255.0f,122.0f/255.0f),
		new Color(182.0f/255.0f,113.0f/255.0f,71.0f/255.0f),
		new Color(208.0f/255.0f,231.0f/255.0f,52.0f/255.0f),
		new Color(40.0f/255.0f,234.0f/255.0f,173.0f/255.0f),
		new Color(229.0f/255.0f,92.0f/255.0f,76.0f/255.0f),
		new Color(254.0f/255.0f,32.0f/255.0f,75.0f/255.0f),
		new Color(82.0f/255.0f,212.0f/255.0f,17.0f/255.0f),
		new Color(255.0f/255.0f,255.0f/255.0f,254.0f/255.0f),
		new Color(255.0f/255.0f,255.0f/255.0f,141.0f/255.0f),
		new Color(34.0f/255.0f,159.0f/255.0f,230.0f/255.0f),
		new Color(230.0f/255.0f,62.0f/255.0f,34.0f/255.0f),
		new Color(240.0f/255.0f,159.0f/255.0f,180.0f/255.0f),
		new Color(248.0f/255.0f,149.0f/255.0f,40.0f/255.0f),
		new Color(251.0f/255.0f,164.0f/255.0f,27.0f/255.0f),
		new Color(230.0f/255.0f,255.0f/255.0f,171.0f/255.0f)
	};
	/// <summary>
	/// Payline transforms, created lazily by onCreateLines and hidden by disLine.
	/// </summary>
	private Transform[] m_oLineList = new Transform[25];
	/// <summary>
	/// Each payline as five position codes, one per column from left to right, in the codes GetIcon
	/// resolves: 0 to 4 are the top cells, 5 to 9 the middle and A to E the bottom. For example
	/// "06C84" is top, middle, bottom, middle, top across columns 0 to 4. A line with 3 hits
	/// animates only its first three codes.
	/// </summary>
	private string[] lineData = new string[]{
		"01234",
		"56789",
		"ABCDE",
		"06C84",
		"A628E",
		"51239",
		"5BCD9",
		"017DE",
		"AB734",
		"5B739",
		"517D9",
		"06784",
		"A678E",
		"06284",
		"A6C8E",
		"56289",
		"56C89",
		"01C34",
		"AB2DE",
		"0BCD4",
		"A123E",
		"5B2D9",
		"51C39",
		"0B2D4",
		"A1C3E"
	};
	/// <summary>
	/// Maps a zero-based index into the Lua cellList to that cell's position code. The list is read
	/// row by row, five cells per row, so index 7 gives "7", the middle cell of column 2.
	/// </summary>
	private string[] m_oIconDefineList = new string[]{
		"0","1","2","3","4",
		"5","6","7","8","9",
		"A","B","C","D","E"};
	/// <summary>
	/// RowImg1 to RowImg10. Indices 0 to 4 are the first strip of each column, which holds the
	/// landed result; 5 to 9 are the second strip that loops with it.
	/// </summary>
	private Transform[] m_oTransformList = new Transform[10];
	/// <summary>
	/// Steps counted per strip since that strip began counting toward its stop.
	/// </summary>
	private int[] m_oCountList = new int[10];
	/// <summary>
	/// Whether each strip has begun counting; onShowMove enables the strips in a fixed order.
	/// </summary>
	private bool[] m_oStartCount = new bool[10];
	private bool m_bStart;
	/// <summary>
	/// Set by onStop to request a quick stop; onStart clears it.
	/// </summary>
	private bool m_bReadyStop;
	private bool m_bReady;
	/// <summary>
	/// Strips stopped in the current spin; showStop runs when it reaches 10, or 6 during a bonus.
	/// </summary>
	private int m_iCount;
	private float m_fIntaval;
	private Texture mLineTexture;
	private GameObject m_pBigWin;
	private GameObject m_pBigWinObj;
	private GameObject m_pMegaWin;
	private GameObject m_pMegaWinObj;
	private GameObject m_pWin;
	private GameObject m_pNumber;
	private GameObject m_pNumberObj;
	private GameObject m_pBook;
	private GameObject m_pBookObj;
	private AssetBundle m_pBundle;
	private AssetBundle m_pBigBundle;
	private AssetBundle m_pMegaBundle;
	private AssetBundle m_pBookBundle;
	private SC_LuaBehaviour m_pBaseLua;
	/// <summary>
	/// Current Lua result table. onShowMove reads cellList and showStop reads lineList, while
	/// doBetWin, doBonusWinReady and doFreeSpinReady read win, bet, bonusNum and free. A normal
	/// spin clears it, and strips keep spinning without counting until setResult supplies a new
	/// one.
	/// </summary>
	private LuaTable m_pResult;
	/// <summary>
	/// Non-null while a bonus plays. It changes each column's stop step and the number of strips
	/// showStop waits for.
	/// </summary>
	private LuaTable m_pBonusResult;
	/// <summary>
	/// Index of the winning line to highlight next in the line cycle; it wraps back to 0.
	/// </summary>
	private int m_iShowCount;
	private bool m_bStartCount;
	private GameObject m_parent;
	private GameObject m_pFreeSpin;
	/// <summary>
	/// Free-spin state: the total win from Lua, the free-mode flag, the index of the current free
	/// spin, and the queue of per-spin tables built by startFreeSpin.
	/// </summary>
	private int m_iFreeTotalWin;
	private bool m_bStartFree;
	private int m_iFreeCount;
	private ArrayList m_oFreeDataList = new ArrayList();
	/// <summary>
	/// Nine loose icon copies for the left bonus animation, created in showLeftBonus and destroyed
	/// in flyIconOk.
	/// </summary>
	private Transform[] m_oOldList;
	private GameObject m_pWhirlPool;
	private GameObject m_pAutoEffect;
	/// <summary>
	/// Frame counter shared by the long-press and both auto-spin waits in Update. onStart,
	/// onPressUp and setNoAuto reset it.
	/// </summary>
	private int m_iTimeCount;
	private bool bUpdate;
	public bool m_bAuto;
	private bool bUpdateNoWin;
	private bool bUpdateWin;
	/// <summary>
	/// Kept so onStart can stop a spin or scoring sound that is still playing before the next spin.
	/// </summary>
	private AudioSource startSpin;
	private AudioSource scoring;
	void Awake(){

	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(bUpdate){
			m_iTimeCount++;
			if(m_iTimeCount == 24){
				// The flag is cleared here, but showAutoEffect sets it again and the counter is
				// not reset, so the same press keeps counting toward frame 180.
				bUpdate = false;
				showAutoEffect();
			}else if(m_iTimeCount == 180){
				bUpdate = false;
				m_iTimeCount = 0;
				startAuto();
			}
		}
		if(bUpdateNoWin){
			m_iTimeCount++;
			if(m_iTimeCount == 48){
				m_iTimeCount = 0;
				bUpdateNoWin = false;
				startAuto();
			}
		}
		if(bUpdateWin){
			m_iTimeCount++;
			if(m_iTimeCount == 144){
				m_iTimeCount = 0;
				bUpdateWin = false;
				startAuto();
			}
		}
	}
	/// <summary>
	/// Cancels the strip tweens and any tweens on LeanTween.tweenEmpty, where LeanTween keeps
	/// delayedCall timers such as the line cycle and the free-spin chain.
	/// </summary>
	void OnDestroy(){
		for(int i = 0;i < m_oTransformList.Length;i++){
			Transform tr = m_oTransformList[i];
			if(tr){
				LeanTween.cancel(tr.gameObject);
			}
		}
		if(LeanTween.tweenEmpty != null && LeanTween.isTweening(LeanTween.tweenEmpty))
			LeanTween.cancel(LeanTween.tweenEmpty);
	}
	/// <summary>
	/// Must run before onStart: it sets m_pBaseLua, which every CallLuaMethod needs, and ends in
	/// onReadyStart, which sets m_bReady. A missing bundle, main object or SC_LuaBehaviour logs an
	/// error and returns before anything is loaded, leaving the machine not ready.
	/// </summary>
	public void Init(string mainBundleName,string bigBundleName,string megaBundleName,string bookBundleName,GameObject obj){
		m_pBundle = API.BundleTable[mainBundleName] as AssetBundle;
		m_pBigBundle = API.BundleTable[bigBundleName] as AssetBundle;
		m_pMegaBundle = API.BundleTable[megaBundleName] as AssetBundle;
		m_pBookBundle = API.BundleTable[bookBundleName] as AssetBundle;
		if(m_pBundle == null || m_pBigBundle == null || m_pMegaBundle == null || m_pBookBundle == null){
			Debug.LogError("not found bundle...");
			return;
		}
		if(obj == null){
			Debug.LogError("main gameobject not found...");
			return;
		}
		m_pBaseLua = obj.GetComponent<SC_LuaBehaviour>();
		if(m_pBaseLua == null){
			Debug.LogError("main lua not found...");
			return;
		}
		m_parent = obj;
		// Loads icon_1 to icon_12 into m_oList[0..11]. A missing sprite leaves its entry null, and
		// resetImgTransform then keeps that cell's previous sprite.
		for(int i = 0;i < 12;i++){
			Sprite img = m_pBundle.LoadAsset("icon_" + (i + 1),typeof(Sprite)) as Sprite;
			if(img){
				m_oList[i] = img;
			}
		}
		mLineTexture = m_pBundle.LoadAsset("lineBg",typeof(Texture)) as Texture;
		// Finds both strips of every column and fills them with random icons. Only strips 0 to 4
		// get Ani_1 and Ani_2 overlays, and these are also the only strips GetIcon and stopAllIcon
		// touch.
		for(int i = 0;i < 10;i++){
			m_oTransformList[i] = transform.FindChild("RowImg" + (i + 1));
			resetImg(i);
			if(i < 5){
				for(int j = 0;j < LINE_MAX;j++){
					Transform imgTransform = m_oTransformList[i].FindChild("Image" + (j + 1));
					if(imgTransform != null){
						// Ani_1 replaces the icon with a wild, scatter or bonus animation, and
						// Ani_2 draws the shared highlight. Both start hidden and are reused on
						// every win.
						GameObject aniObj1 = new GameObject("Ani_1");
						aniObj1.transform.SetParent(imgTransform);
						aniObj1.transform.localScale = Vector3.one;
						aniObj1.transform.localPosition = Vector3.zero;
						Image img1 = aniObj1.AddComponent<Image>();
						img1.raycastTarget = false;
						ImageAnimationUGUI aniCom1 = aniObj1.AddComponent<ImageAnimationUGUI>();
						aniCom1.playedDestroy = false;
						aniObj1.SetActive(false);
						aniCom1.BaseBundleName = string.Empty;
						GameObject aniObj2 = new GameObject("Ani_2");
						aniObj2.transform.SetParent(imgTransform);
						aniObj2.transform.localScale = Vector3.one;
						aniObj2.transform.localPosition = Vector3.zero;
						Image img2 = aniObj2.AddComponent<Image>();
						img2.raycastTarget = false;
						ImageAnimationUGUI aniCom2 = aniObj2.AddComponent<ImageAnimationUGUI>();
						aniCom2.playedDestroy = false;
						aniObj2.SetActive(false);
						aniCom2.BaseBundleName = string.Empty;
					}
				}
			}
		}
		// Slides the machine's parent along x with an overshoot; spins are allowed only once
		// onReadyStart runs at the end.
		LTDescr descr = LeanTween.moveLocalX(transform.parent.gameObject,2.9f,1);
		descr.setEase(LeanTweenType.easeOutBack);
		descr.setOnComplete(onReadyStart);
	}
	/// <summary>
	/// Turns auto spin off and drops any pending 48- or 144-frame wait, so Update does not start
	/// another spin.
	/// </summary>
	public void setNoAuto(){
		m_bAuto = false;
		bUpdateNoWin = false;
		bUpdateWin = false;
		m_iTimeCount = 0;
	}
	/// <summary>
	/// Clears every win animation on the result strips. When Ani_1 was active,
	/// showIconAnimationByPos had hidden the base icon, so the icon is enabled again first.
	/// </summary>
	private void stopAllIcon(){
		for(int i = 0;i < 5;i++){
			Transform rowTransform = m_oTransformList[i];
			for(int j = 0;j < LINE_MAX;j++){
				Transform imgTransform = rowTransform.FindChild("Image" + (j + 1));
				if(imgTransform != null){
					for(int n = 1;n < 3;n++){
						Transform aniTransform = imgTransform.FindChild("Ani_" + n);
						if(aniTransform != null){
							if(n == 1 && aniTransform.gameObject.activeSelf){
								imgTransform.GetComponent<Image>().enabled = true;
							}
							aniTransform.GetComponent<ImageAnimationUGUI>().setBundleName(string.Empty);
							aniTransform.gameObject.SetActive(false);
							aniTransform.localPosition = Vector3.zero;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Starts the long-press count in Update. Calling onPressUp before frame 180 cancels it and
	/// removes the auto effect.
	/// </summary>
	public void onPressDown(){
		bUpdate = true;
	}
	public void onPressUp(){
		bUpdate = false;
		m_iTimeCount = 0;
		if(m_pAutoEffect){
			GameObject.Destroy(m_pAutoEffect);
			m_pAutoEffect = null;
		}
	}
	/// <summary>
	/// Builds the auto-spin hint animation beside Spin_Button, 10 units to the right and scaled
	/// 1.5. startAuto or onPressUp destroys it.
	/// </summary>
	private void showAutoEffect(){
		bUpdate = true;
		m_pAutoEffect = new GameObject("AutoEffect");
		m_pAutoEffect.transform.SetParent(transform.parent.parent);
		m_pAutoEffect.transform.localScale = new Vector3(1.5f,1.5f,1);
		Vector3 position = transform.parent.parent.FindChild("Spin_Button").localPosition;
		m_pAutoEffect.transform.localPosition = new Vector3(position.x+10,position.y,position.z);
		Image img = m_pAutoEffect.AddComponent<Image>();
		img.raycastTarget = false;
		ImageAnimationUGUI aniCom = m_pAutoEffect.AddComponent<ImageAnimationUGUI>();
		aniCom.playedDestroy = false;
		aniCom.m_sep = 0.025f;
		aniCom.setBundleName("slot_auto");
	}
	/// <summary>
	/// Enters auto mode and asks Lua to spin through onAutoSpin. From then on each stop schedules
	/// the next spin in Update until setNoAuto.
	/// </summary>
	private void startAuto(){
		GameObject.Destroy(m_pAutoEffect);
		m_pAutoEffect = null;
		m_bAuto = true;
		CallLuaMethod("onAutoSpin");
		SlotSoundManager.START();
	}
	/// <summary>
	/// Creates the image for 1-based payline iLine under this transform, using sprite line_N and
	/// position m_oLinePos[iLine-1]. It caches the line so showLine creates each one only once;
	/// valid iLine is 1 to 25.
	/// </summary>
	public Transform onCreateLines(int iLine){
		GameObject lineObj = new GameObject("line" + iLine);
		lineObj.transform.parent = transform;
		lineObj.gameObject.layer = gameObject.layer;
		lineObj.transform.localScale = new Vector3(1,1,1);
		lineObj.transform.localPosition = m_oLinePos[iLine - 1];
		Image spImage = lineObj.AddComponent<Image>();
		spImage.raycastTarget = false;
		spImage.sprite = m_pBundle.LoadAsset("line_" + iLine,typeof(Sprite)) as Sprite;
		spImage.SetNativeSize();
		lineObj.SetActive(true);
		m_oLineList[iLine - 1] = lineObj.transform;
		return lineObj.transform;
	}
	/// <summary>
	/// Lua supplies the spin outcome here; until it does, onShowMove keeps the strips spinning
	/// without counting.
	/// </summary>
	public void setResult(LuaTable obj){
		m_pResult = obj;
	}
	/// <summary>
	/// Runs when the slide-in ends: it stops the parent tween, allows onStart and shows the back
	/// button.
	/// </summary>
	private void onReadyStart(){
		LeanTween.cancel(transform.parent.gameObject);
		m_bReady = true;
		m_parent.transform.FindChild("Back_Button").gameObject.SetActive(true);
	}
	/// <summary>
	/// Fills the three cells of strip index with the ids in cellList, top to bottom, or with random
	/// icons when cellList is null, and returns the strip. A non-null cellList needs at least three
	/// entries.
	/// </summary>
	public Transform resetImg(int index,int[] cellList = null){
		if(index < 0 || index > 10)
			return null;
		Transform rowTransform = m_oTransformList[index];
		if(rowTransform != null){
			for(int i = 0;i < LINE_MAX;i++){
				Transform imgTransform = rowTransform.FindChild("Image" + (i + 1));
				if(cellList != null){
					resetImgTransform(imgTransform,cellList[i]);
				}else{
					resetImgTransform(imgTransform,-1);
				}				
			}
		}
		return rowTransform;
	}
	/// <summary>
	/// Cell id N selects m_oList[N]. A negative id picks one of the 12 loaded icons at random,
	/// since integer Random.Range excludes 13. A missing Image component is added first, and a null
	/// sprite leaves the cell unchanged.
	/// </summary>
	private void resetImgTransform(Transform imgTransform,int cell){
		if(imgTransform != null){
			Image image = imgTransform.gameObject.GetComponent<Image>();
			if(image == null)
			{
				image = imgTransform.gameObject.AddComponent<Image>();
				image.raycastTarget = false; 
			}
			if(image){
				int index = -1;
				if(cell >= 0){
					index = cell + 1;
				}else{
					index = UnityEngine.Random.Range(1,13);
				}
				Sprite spImage = m_oList[index - 1];
				if(spImage != null){
					image.sprite = spImage;
					image.SetNativeSize();
				}
			}
		}
	}
	/// <summary>
	/// Destroys the win displays. m_pNumber is a child of one of them, so it only needs clearing.
	/// </summary>
	private void removeWin(){
		if(m_pWin){
			GameObject.Destroy(m_pWin);
			m_pWin = null;
		}
		if(m_pBigWin){
			GameObject.Destroy(m_pBigWin);
			m_pBigWin = null;
		}
		if(m_pMegaWin){
			GameObject.Destroy(m_pMegaWin);
			m_pMegaWin = null;
		}
		m_pNumber = null;
	}
	private void disAllLine(){
		for(int i = 0;i < MAX_LINE_NUM;i++){
			disLine(i);
		}
	}
	/// <summary>
	/// Clamps out-of-range indices to 0 or 24 instead of failing.
	/// </summary>
	private void disLine(int index){
		if(index < 0)index = 0;
		if(index >= MAX_LINE_NUM)index = MAX_LINE_NUM - 1;
		Transform lineTransform = m_oLineList[index];
		if(lineTransform){
			lineTransform.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Starts a spin, returning early until the slide-in has finished. It stops old sounds, resets
	/// the per-spin state, and hides lines, win displays and icon animations. It then sets both
	/// strips of each column moving, with a 0.2 s stagger per column.
	/// </summary>
	public void onStart(){
		if(!m_bReady)
			return;
		if(startSpin){
			startSpin.Stop();
		}
		if(scoring){
			scoring.Stop();
		}
		startSpin = SlotSoundManager.START_SPIN();
		
		m_bStart = true;
		m_iCount = 0;
		m_fIntaval = 0.15f;
		m_iStartNum = 6;
		m_bReadyStop = false;
		m_bStartCount = false;
		bUpdate = false;
		m_iTimeCount = 0;
		removeWin();
		disAllLine();
		stopAllIcon();
		if(m_pAutoEffect != null){
			GameObject.Destroy(m_pAutoEffect);
			m_pAutoEffect = null;
		}
		for(int i = 0;i < 10;i++){
			m_oCountList[i] = 0;			
			m_oStartCount[i] = false;
		}
		// A normal spin discards the old result and waits for setResult. During free spins
		// m_pResult already holds the next queued table, so every strip counts from its first
		// step.
		if(!m_bStartFree){
			m_pResult = null;
		}else{
			m_bStartCount = true;
			for(int i = 0;i < 10;i++)
        	    m_oStartCount[i] = true;
			CallLuaMethod("restartFreeSpin");
		}
		for(int i = 0;i < ROW_MAX;i++){
            onShowStartMove(i,0.2f * i);
        }
		// Stops pending delayedCall callbacks, such as the winning-line cycle left over from the
		// previous spin.
		if(LeanTween.tweenEmpty != null)
			LeanTween.cancel(LeanTween.tweenEmpty);
	}
	/// <summary>
	/// Requests a quick stop: a counting strip that reaches its aligned position jumps to one step
	/// before its stop instead of taking every step.
	/// </summary>
	public void onStop(){
		m_bReadyStop = true;
	}
	/// <summary>
	/// Runs after each tween step of strip tr and decides the next step. Both strips of a column
	/// share a stop step of m_iStartNum + 2*value, where value is 0, 1, 1, 2, 2 for columns 0 to 4
	/// in a normal spin and 1 in a bonus. That gives stops at 6, 8, 8, 10 and 10 steps. Each step
	/// moves a strip 476 units down, wrapping from -476 to 476.
	/// </summary>
	private void onShowMove(Transform tr){		
		int index = int.Parse(tr.name.Substring(6,tr.name.Length - 6)) - 1;
        // The index is parsed from the name RowImgN, and this gives the column 0 to 4 for either
        // strip of a pair. For example RowImg8 gives index 7 and column 2.
        int columnIndex = index > (ROW_MAX - 1) ? (index - ROW_MAX) : index;
        int value = 0;
		if(m_pBonusResult == null){
			if(columnIndex % 2 == 0){
                value = columnIndex / 2;
            }else{
                value = (columnIndex + 1) / 2;
            }
		}else{
			value = 1;
		}
		// Counting needs a result. Under a quick stop, a strip at its aligned position (first
		// strip at -476, second at 0) jumps to one step short of its stop; otherwise it adds one
		// step.
		if(m_pResult != null){
			if(m_bStartCount && m_oStartCount[index]){
				if(m_oCountList[index] < m_iStartNum + value*2 && m_bReadyStop)
				{				
					if(tr.localPosition.y == 0 && index >= ROW_MAX)
					{
						m_oCountList[index] = m_iStartNum - 1 + value*2;
					}
					else if(tr.localPosition.y == -476 && index < ROW_MAX)
					{
						m_oCountList[index] = m_iStartNum - 1 + value*2;
					}
					else
					{
						m_oCountList[index] += 1;
					}
				}
				else
				{
					m_oCountList[index] += 1;
				}
				
			}
			// Counting begins when strip 0 reaches y 0 after the result arrives. Each further
			// first strip starts at y 0 once its left neighbour has started, and each second strip
			// starts at y ±476 once the strip before it has. This way every strip starts at the
			// same phase and lands aligned.
			if(index == 0){
				if(tr.localPosition.y == 0 && !m_bStartCount)
				{
					m_bStartCount = true;
					m_oStartCount[0] = true;
				}
			}
		    if(m_bStartCount){
				if(tr.localPosition.y == 0 && index > 0 && index < ROW_MAX){
					if(!m_oStartCount[index] && m_oStartCount[index - 1]){
						m_oStartCount[index] = true;
					}
				}else if(tr.localPosition.y == -476 || tr.localPosition.y == 476){
					if(index >= ROW_MAX && !m_oStartCount[index]){
						if(index == ROW_MAX){
					    	if(m_oStartCount[index - ROW_MAX])
					    	    m_oStartCount[index] = true;
				    	}else if(m_oStartCount[index - 1]){
					    	m_oStartCount[index] = true;
				    	}
					}
				}
			}
		}
        // At its stop step, a first strip stays where it landed and plays the stop sound, while a
        // second strip is parked at 476 above view. When the last strip stops (10 strips normally,
        // 6 in the right bonus), showStop is called.
        int getValue = m_oCountList[index];
        if(getValue >= m_iStartNum + value*2){
			if(index >= ROW_MAX)
				tr.localPosition = new Vector3(tr.localPosition.x,476,0);
			else
				SlotSoundManager.STOP_ROW();
            m_iCount += 1;
			if(m_pBonusResult != null){
				if(m_iCount == 6){
                	showStop();
            	}
			}else{
				if(m_iCount == 10){
                	showStop();
            	}
			}
            return;
        }
        LTDescr descr = null;
        // A strip wrapping from below to above is refilled. On the step just before the stop, a
        // first strip instead gets its final cells from cellList at entry 5*row + column + 1; for
        // example column 2's middle cell reads entry 8. It also gets an extra random Image4 icon
        // above it, which showStop removes, and a slower 0.4 s easeOutBack landing.
        if(tr.localPosition.y == -476){
            tr.localPosition = new Vector3(tr.localPosition.x,476,0);
            if(getValue == m_iStartNum + value*2 - 1 && index < ROW_MAX){
                GameObject obj = new GameObject("Image4");
                obj.transform.parent = tr;                
                Image img = obj.AddComponent<Image>();
	            img.raycastTarget = false;
                GameObject obj1 = new GameObject("txt");
                obj1.transform.parent = obj.transform;
                resetImgTransform(obj.transform,-1);                
                obj.transform.localPosition = new Vector3(0,280,0);
                obj.transform.localScale = new Vector3(1,1,1);
                descr = LeanTween.moveLocalY(tr.gameObject,tr.localPosition.y - 476,0.4f);
				descr.setEase(LeanTweenType.easeOutBack);
				descr.setOnComplete(onComplete,tr);
				int[] array = new int[3];
				LuaTable list = m_pResult["cellList"] as LuaTable;
				if(list != null){
				    for(int i = 0;i < 3;i++){
				    	array[i] = int.Parse(list[5 * i+ index + 1 ].ToString());
			    	}
				}
                resetImg(index,array);
                return;
            }else{
                resetImg(index);
            }			
        }		
        // Ordinary step: 476 units down in 0.2 s, then back into onShowMove through onComplete.
        float newY = tr.localPosition.y - 476;
		descr = LeanTween.moveLocalY(tr.gameObject,newY,0.2f);
		descr.setOnComplete(onComplete,tr);
	}
	/// <summary>
	/// Starts both strips of column iRow after delayTime; the step chain then continues through
	/// onComplete.
	/// </summary>
	private void onShowStartMove(int iRow,float delayTime)
	{
		for(int i = 0;i < 2;i++)
		{
			int value = iRow + i*ROW_MAX;
			Transform tr = m_oTransformList[value];
			if(tr)
			{
				LTDescr descr = LeanTween.moveLocalY(tr.gameObject,tr.localPosition.y - 476,0.3f);
				descr.setDelay(delayTime);
				descr.setOnComplete(onComplete,tr);
			}
		}
	}
	/// <summary>
	/// Cancels whatever is left on the strip before the next step is tweened.
	/// </summary>
	private void onComplete(object obj){
		Transform transform = obj as Transform;
		if(transform != null){
			LeanTween.cancel(transform.gameObject);
			onShowMove(transform);
		}
	}
	private void showStop(){
		m_bStart = false;
		m_bStartCount = false;
		for(int i = 0;i < m_oTransformList.Length;i++){
			Transform tr = m_oTransformList[i];
			if(tr){
				Transform imgTransform = tr.FindChild("Image4");
				if(imgTransform){
					DestroyImmediate(imgTransform.gameObject);
				}
			}
		}
		if(m_pBonusResult == null){
			CallLuaMethod("showStop");
		}
		// m_pResult must be set by now. Line ids are 0-based in Lua and become 1-based line
		// numbers here. With two lines, they appear at 0.1 s and 0.3 s and showIconAnimation runs
		// at 0.5 s.
		LuaTable lineList = m_pResult["lineList"] as LuaTable;
		if(lineList != null){
			float intaval = 0.1f;
			int count = lineList.Length;
			int[] hits = new int[count];
			int[] lines = new int[count];
			LuaTable table;
			for(int i = 0;i < count;i++){
				table = lineList[i + 1] as LuaTable;
				if(table != null){
					Hashtable t = new Hashtable();
					t["line"] = int.Parse(table["id"].ToString()) + 1;
					t["bCross"] = 0;
					LTDescr descr = LeanTween.delayedCall(0.1f + 0.2f*i,showLine);
					descr.setOnCompleteParam(t);
					hits[i] = int.Parse(table["hits"].ToString());
					lines[i] = (int)t["line"];
					intaval += 0.2f;
					string account = lineData[lines[i] - 1];
					for(int j = 0;j < hits[i];j++){
						Hashtable table1 = new Hashtable();
						table1["pos"] = account.Substring(j,1);
						showIconAnimationByPos(table1);
					}					
				}
			}
			Hashtable ta = new Hashtable();
			ta["hits"] = hits;
			ta["lines"] = lines;
			ta["first"] = 1;
			m_iShowCount = 0;
			LeanTween.delayedCall(intaval,showIconAnimation).setOnCompleteParam(ta);
		}else{
			// No winning lines. Each follow-on check that applies schedules its own continuation
			// and returns true, so only the first one runs; auto spin waits 48 frames only when
			// none applies.
			doBetWin();
			if(doBonusWinReady(0)){
				return;
			}
			if(doFreeSpinReady(0)){
				return;
			}
			if(doNextFree(0.8f)){
				return;
			}
			if(m_bAuto)
				bUpdateNoWin = true;
		}
	}
	/// <summary>
	/// On the first call it settles the bet win, then checks bonus, free spin and the next free
	/// spin, each delayed by the win tier. In auto mode it hands over to the 144-frame wait.
	/// Otherwise it sets loop when there is more than one line and calls showAnimationByCount every
	/// 2 s.
	/// </summary>
	private void showIconAnimation(object obj){
		Hashtable t = obj as Hashtable;
		int isFirst = (int)t["first"];
		if(isFirst > 0){
			int winSum = doBetWin();
			if(doBonusWinReady(winSum)){
				return;
			}
			if(doFreeSpinReady(winSum)){
				return;
			}
			if(doNextFree(2.5f)){
				return;
			}
			if(m_bAuto){
				bUpdateWin = true;
				return;
			}
			int[] hits = t["hits"] as int[];
			if(hits.Length > 1){
				t["loop"] = 1;
			}else{
				t["loop"] = 0;
			}
			t["first"] = 0;
		}
		LeanTween.delayedCall(2,showAnimationByCount).setOnCompleteParam(t);
	}
	/// <summary>
	/// Highlights one winning line with a blinking tint. With a single line it stops there. With
	/// several, it re-animates that line's hit cells, advances m_iShowCount cyclically and
	/// schedules the next, so the lines keep cycling until onStart cancels the timers.
	/// </summary>
	private void showAnimationByCount(object obj){
		disAllLine();
		Hashtable t = obj as Hashtable;
		int[] hits = t["hits"] as int[];
		int[] lines = t["lines"] as int[];
		int loop = (int)t["loop"];
		Hashtable table = new Hashtable();
		table["line"] = lines[m_iShowCount];
		table["bCross"] = 1;
		showLine(table);
		if(loop == 0)
			return;
		stopAllIcon();
		for(int j = 0;j < hits[m_iShowCount];j++){
			Hashtable table1 = new Hashtable();
			table1["pos"] = lineData[(int)table["line"] - 1].Substring(j,1);
			LeanTween.delayedCall(0.2f,showIconAnimationByPos).setOnCompleteParam(table1);
		}
		m_iShowCount++;
		if(m_iShowCount >= hits.Length){
			m_iShowCount = 0;
		}
		showIconAnimation(t);
	}
	/// <summary>
	/// Animates the cell at position code pos, parsing its sprite name as icon_N. For N 10, 11 and
	/// 12 (cell ids 9, 10 and 11) the base icon is hidden and Ani_1 plays slot_wild, slot_scatter
	/// or slot_bonus. Every cell also plays slot_icon_effect on Ani_2.
	/// </summary>
	private void showIconAnimationByPos(object obj){
		Hashtable t = obj as Hashtable;
		string pos = (string)t["pos"];
		Transform tr = GetIcon(pos);
		if(tr != null){
			string spName = tr.GetComponent<Image>().sprite.name;
			spName = spName.Substring(5,spName.Length - 5);
			int spIndex = int.Parse(spName);
			Transform aniTransform = null;
			if(spIndex == 10 || spIndex == 11 || spIndex == 12){
				tr.GetComponent<Image>().enabled = false;
				aniTransform = tr.FindChild("Ani_1");
				if(aniTransform != null){
					aniTransform.gameObject.SetActive(true);
					if(spIndex == 10){
						aniTransform.GetComponent<ImageAnimationUGUI>().setBundleName("slot_wild");
						aniTransform.localPosition = new Vector3(-43.5f,28,0);
					}else if(spIndex == 11){
					    aniTransform.GetComponent<ImageAnimationUGUI>().setBundleName("slot_scatter");
						aniTransform.localPosition = new Vector3(-1.4f,0,0);
						
					}else if(spIndex == 12){
						aniTransform.GetComponent<ImageAnimationUGUI>().setBundleName("slot_bonus");
					}
				}
			}
			aniTransform = tr.FindChild("Ani_2");
			if(aniTransform != null){
				aniTransform.gameObject.SetActive(true);
				aniTransform.GetComponent<ImageAnimationUGUI>().setBundleName("slot_icon_effect");
			}
		}
	}
	/// <summary>
	/// Shows the spin's win and returns a tier that delays later steps: 0 for no win, 1 plain, 2
	/// big, 3 mega. The tier comes from integer win / bet: up to 30 is plain, 31 to 50 big, above
	/// 50 mega. For example bet 100 and win 4000 give 40, a big win; a bet of 0 counts as plain.
	/// </summary>
	private int doBetWin(){
		int win = 0;
		if(m_bStartFree){
			// Free-spin tables carry the win directly; otherwise Lua's getBetWin on the result
			// table computes it.
			win = int.Parse(m_pResult["win"].ToString());
		}else{
			win = int.Parse(m_pResult.GetLuaFunction("getBetWin").Call().ToString());
		}
		Debug.Log("bet win:" + win);
		if(win > 0){
			int tmp = 0;
			int bet = int.Parse(m_pResult["bet"].ToString());
			if(bet > 0){
				tmp = win / bet;
			}
			if(tmp <= 30){
				showWin(0,win);
				return 1;
			}else if(tmp > 30 && tmp <= 50){
				showWin(1,win);
				return 2;
			}else{
				showWin(2,win);
				return 3;
			}
		}else{
			// Even with no win, Lua is told during free spins or a bonus.
			if(m_bStartFree || m_pBonusResult != null){
				CallLuaMethod("doBetWin");
			}
		}
		return 0;
	}
	/// <summary>
	/// Triggers the bonus when the result has at least three bonus symbols. It waits 0 s with no
	/// win, 1.5 s after a plain win, and 2.5 s after a big or mega win.
	/// </summary>
	private bool doBonusWinReady(int iType){
		int bonusNum = int.Parse(m_pResult["bonusNum"].ToString());
		if(bonusNum >= 3){
			float time = 0;
			if(iType == 1){
				time = 1.5f;
			}else if(iType == 2 || iType == 3){
				time = 2.5f;
			}
			LeanTween.delayedCall(time,doBonusWin);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Clears the win display, animates the bonus cells, and opens the bonus book 1.5 s later.
	/// </summary>
	private void doBonusWin(){
		removeWin();
		showBonusIconAnimation();
		LeanTween.delayedCall(1.5f,showBonusUi);
	}
	/// <summary>
	/// Animates every cell with id 11, which is drawn as icon_12 and so plays slot_bonus.
	/// </summary>
	private void showBonusIconAnimation(){
		stopAllIcon();
		disAllLine();
		LuaTable cellList = m_pResult["cellList"] as LuaTable;
		if(cellList != null){
			int count = cellList.Length;
			for(int i = 0;i < count;i++){
				int id = int.Parse(cellList[i + 1].ToString());
				if(id == 11){
					string m_sPos = m_oIconDefineList[i];
			    	Hashtable t = new Hashtable();
			    	t["pos"] = m_sPos;
					showIconAnimationByPos(t);
				}
			}
		}
	}
	
	/// <summary>
	/// Loads the bonus_book prefab once, places a copy at the centre of the grandparent, and calls
	/// Lua showBonus.
	/// </summary>
	private void showBonusUi(){
		SlotSoundManager.BONUS();
		if(m_pBookObj == null){
			m_pBookObj = m_pBookBundle.LoadAsset("bonus_book") as GameObject;
		}
		if(m_pBookObj){
			m_pBook = UnityEngine.Object.Instantiate(m_pBookObj) as GameObject;
			m_pBook.name = "bonus_book";
			m_pBook.transform.SetParent(transform.parent.parent);
			m_pBook.transform.localScale = Vector3.one;
			m_pBook.transform.localPosition = Vector3.zero;
		}
		CallLuaMethod("showBonus");
	}
	/// <summary>
	/// Begins a bonus from Lua's table. Id 0 runs the whirlpool reshuffle of columns 1 to 3; any
	/// other id runs the dragon respin. m_pBonusResult stays set until doBonusOk.
	/// </summary>
	public void startBonus(LuaTable table){
		m_pBonusResult = table;
		m_pBook = null;
		stopAllIcon();
		int optionId = int.Parse(m_pBonusResult["id"].ToString());
		if(optionId == 0){
			showLeftBonus();
			SlotSoundManager.WILD();
		}else{
			showRightBonus();
		}
	}
	/// <summary>
	/// Hides columns 1 to 3 and leaves loose copies of their nine icons in place, then refills the
	/// hidden strips with the bonus cells. Each copy is stored at 3*(column-1)+row-1, which
	/// iconMoveToCenter and flyNewIcon rely on.
	/// </summary>
	private void showLeftBonus(){
		m_pResult = m_pBonusResult;
		m_oOldList = new Transform[9];
		m_pWhirlPool = new GameObject("WhirlPool");
		m_pWhirlPool.transform.SetParent(transform.parent.parent);
		m_pWhirlPool.transform.localScale = Vector3.one;
		m_pWhirlPool.transform.localPosition = new Vector3(-10f,5f,0f);
		m_pWhirlPool.transform.SetSiblingIndex(3);
		Image poolImg = m_pWhirlPool.AddComponent<Image>();
		poolImg.raycastTarget = false;
		poolImg.sprite = m_pBundle.LoadAsset("whirlpool",typeof(Sprite)) as Sprite;
		poolImg.SetNativeSize();
		CanvasGroup group = m_pWhirlPool.AddComponent<CanvasGroup>();
		group.alpha = 0;
		SC_Tween.DOFade(group,1,1);
		LeanTween.rotateLocal(m_pWhirlPool,new Vector3(0,0,90),2);
		for(int i = 1;i < 4;i++){
			Transform rowTransform = m_oTransformList[i];
			rowTransform.gameObject.SetActive(false);
			for(int j = 1;j < 4;j++){
				Transform imgTransform = rowTransform.FindChild("Image" + j);
				Image img = imgTransform.GetComponent<Image>();
				GameObject obj = new GameObject("newIcon" + (3*(i-1)+j));
				obj.transform.SetParent(transform.parent.parent);
				obj.transform.localScale = Vector3.one;
				obj.transform.position = imgTransform.position;
				Image newImg = obj.AddComponent<Image>();
				newImg.raycastTarget = false;
				newImg.sprite = img.sprite;
				newImg.SetNativeSize();
				obj.AddComponent<CanvasGroup>();
				m_oOldList[3*(i-1)+j-1] = obj.transform;				
			}
			int[] array = new int[3];
			LuaTable list = m_pResult["cellList"] as LuaTable;
			if(list != null){
				for(int k = 0;k < 3;k++){
				    array[k] = int.Parse(list[5 * k+ i + 1 ].ToString());
			    }
			}
            resetImg(i,array);
		}
		LeanTween.delayedCall(1f,iconMoveToCenter);
	}
	/// <summary>
	/// Entry 4 is column 2's middle cell, the centre of the 3 by 3 block. All copies gather there
	/// and fade while the whirlpool fades and shrinks, and flyNewIcon runs when the shrink ends.
	/// </summary>
	private void iconMoveToCenter(){
		Vector3 center = m_oOldList[4].localPosition;
		for(int i = 0;i < m_oOldList.Length;i++){
			Transform tr = m_oOldList[i];
			LeanTween.moveLocal(tr.gameObject,center,1);
			SC_Tween.DOFade(tr.GetComponent<CanvasGroup>(),0,1);
		}
		SC_Tween.DOFade(m_pWhirlPool.GetComponent<CanvasGroup>(),0,1);
		LeanTween.scale(m_pWhirlPool,Vector2.zero,1.1f).setOnComplete(flyNewIcon);
	}
	/// <summary>
	/// Moves the copies to fixed start points, shows them again, and flies each to the world
	/// position of its new cell in 0.5 s. flyIconOk follows 0.1 s after they arrive.
	/// </summary>
	private void flyNewIcon(){
		GameObject.Destroy(m_pWhirlPool);
		m_pWhirlPool = null;
		Vector3[] newArray = new Vector3[9];
		for(int i = 1;i < 4;i++){
			Transform rowTransform = m_oTransformList[i];
			for(int j = 1; j < 4; j++){
				Transform imgTransform = rowTransform.FindChild("Image" + j);
				newArray[3*(i-1)+j-1] = imgTransform.position;
			}
		}
		Vector2[] array = new Vector2[]{
			new Vector2(2.9f, -435f),new Vector2(-686f, 247f),new Vector2(-191f, -424f),new Vector2(667f, 237f),
			new Vector2(629f, 466f),new Vector2(6f, 434f),new Vector2(-682f, 50f),new Vector2(674f, -106f),new Vector2(-641f, 469f)
		};
		for(int i = 0;i < m_oOldList.Length;i++){
			Transform tr = m_oOldList[i];
			tr.localPosition = array[i];
			tr.GetComponent<CanvasGroup>().alpha = 1;
			LeanTween.move(tr.gameObject,newArray[i],0.5f);
		}
		LeanTween.delayedCall(0.6f,flyIconOk);
	}
	/// <summary>
	/// Removes the copies, shows the refilled strips, and ends the bonus through showStop, which
	/// reads the bonus table as m_pResult.
	/// </summary>
	private void flyIconOk(){
		for(int i = 0;i < m_oOldList.Length;i++){
			GameObject.Destroy(m_oOldList[i].gameObject);
		}
		m_oOldList = null;
		for(int i = 1;i < 4;i++){
			Transform rowTransform = m_oTransformList[i];
			rowTransform.gameObject.SetActive(true);
		}
		showStop();
	}
	private GameObject m_pDragon;
	/// <summary>
	/// Respins only columns 0, 2 and 4 while a dragon image rises from below. In a bonus every
	/// column stops at step 8, and the moving strips start at count 4, so each lands after four
	/// counted steps. Columns 1 and 3 are preset to 10 and never moved, which is why onShowMove
	/// waits for six strips.
	/// </summary>
	private void showRightBonus(){
		m_pDragon = new GameObject("Dragon");
		m_pDragon.transform.SetParent(transform.parent.parent);
		m_pDragon.transform.localScale = Vector3.one;
		m_pDragon.transform.localPosition = new Vector3(0f,-681f,0f);
		Image dragonImage = m_pDragon.AddComponent<Image>();
		dragonImage.raycastTarget = false;
		dragonImage.sprite = m_pBundle.LoadAsset("dragon_show",typeof(Sprite)) as Sprite;
		dragonImage.SetNativeSize();
		LeanTween.moveLocalY(m_pDragon,681,0.8f).setOnComplete(onDragonOk);
		for(int i = 0; i < 10;i++){
			m_oStartCount[i] = true;
		    if(i == 1 || i == 3 || i == 6 || i == 8){
			    m_oCountList[i] = 10;
		    }else{
			    m_oCountList[i] = 4;
		    }
		}
		m_bStartCount = true;
		m_bReadyStop = false;
		m_iCount = 0;
		m_pResult = m_pBonusResult;
		for(int i = 0;i < 3;i++){
			for(int j = 0;j < 2;j++){
				int value = 2*i + j*ROW_MAX;
			    Transform tr = m_oTransformList[value];
			    if(tr)
			    {			
				    LTDescr descr = LeanTween.moveLocalY(tr.gameObject,tr.localPosition.y - 476,0.2f);
				    descr.setOnComplete(onComplete,tr);
			    }	
			}		
		}
	}
	/// <summary>
	/// Removes the dragon once it has risen.
	/// </summary>
	private void onDragonOk(){
		if(m_pDragon != null){
			GameObject.Destroy(m_pDragon);
			m_pDragon = null;
		}
	}
	/// <summary>
	/// Leaves bonus mode. Until this is called, stop steps keep their bonus values, and a zero win
	/// is still reported to Lua.
	/// </summary>
	public void doBonusOk(){
		m_pBonusResult = null;
	}
	/// <summary>
	/// Starts free spins when the result has a free table. It reads the total free-spin win from
	/// Lua's getFreeTotalWin and calls doFreeSpin after 1 s plus the tier delay: 1.5 s for a plain
	/// win, 2.5 s for big or mega.
	/// </summary>
	private bool doFreeSpinReady(int iType){
		LuaTable free = m_pResult["free"] as LuaTable;
		if(free != null){
			m_iFreeTotalWin = int.Parse(m_pResult.GetLuaFunction("getFreeTotalWin").Call().ToString());
			float time = 1f;
			if(iType == 1){
				time += 1.5f;
			}else if(iType == 2 || iType == 3){
				time += 2.5f;
			}
			LeanTween.delayedCall(time,doFreeSpin);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Clears the win, animates the scatter cells, tells Lua doFreeSpin, and plays the intro 1.5 s
	/// later.
	/// </summary>
	private void doFreeSpin(){
		removeWin();
		showScatterIconAnimation();
		CallLuaMethod("doFreeSpin");
		LeanTween.delayedCall(1.5f,showFreeSpinUi);
	}
	/// <summary>
	/// Animates every cell with id 10, which is drawn as icon_11 and so plays slot_scatter.
	/// </summary>
	private void showScatterIconAnimation(){
		stopAllIcon();
		disAllLine();
		LuaTable cellList = m_pResult["cellList"] as LuaTable;
		if(cellList != null){
			int count = cellList.Length;
			for(int i = 0;i < count;i++){
				int id = int.Parse(cellList[i + 1].ToString());
				if(id == 10){
					string m_sPos = m_oIconDefineList[i];
			    	Hashtable t = new Hashtable();
			    	t["pos"] = m_sPos;
					showIconAnimationByPos(t);
				}
			}
		}
	}
	/// <summary>
	/// The free_spin animation plays once and destroys itself; the first free spin starts 2 s after
	/// it begins.
	/// </summary>
	private void showFreeSpinUi(){
		SlotSoundManager.FREE();
		m_pFreeSpin = new GameObject("FreeSpin");
		m_pFreeSpin.transform.SetParent(transform.parent.transform);
		m_pFreeSpin.transform.localScale = Vector3.one;
		m_pFreeSpin.transform.localPosition = Vector3.zero;
		Image img = m_pFreeSpin.AddComponent<Image>();
		img.raycastTarget = false;
		ImageAnimationUGUI aniCom = m_pFreeSpin.AddComponent<ImageAnimationUGUI>();
		aniCom.isLoop = false;
		aniCom.playedDestroy = true;
		aniCom.setBundleName("free_spin");
		LeanTween.delayedCall(2,startFreeSpin);
	}
	/// <summary>
	/// Reshapes each entry of free.info into a normal result table. cell and link are renamed
	/// cellList and lineList, bonusNum is set to 0 so no bonus triggers, and bet is copied so
	/// doBetWin can rank the win. The queue then feeds onStart, which keeps m_pResult while
	/// m_bStartFree is set.
	/// </summary>
	private void startFreeSpin(){
		m_bStartFree = true;
		LuaTable free = m_pResult["free"] as LuaTable;
		LuaTable info = free["info"] as LuaTable;
		int count = info.Length;
		for(int i = 0;i < count;i++){
			LuaTable table = info[i + 1] as LuaTable;
			table["cellList"] = table["cell"];
			table["cell"] = null;
			table["lineList"] = table["link"];
			table["link"] = null;
			table["bonusNum"] = 0;
			table["bet"] = m_pResult["bet"];
			m_oFreeDataList.Add(table);
		}
		// m_iFreeCount is 0 here, as doFreeSpinFinish resets it.
		m_pResult = m_oFreeDataList[m_iFreeCount] as LuaTable;
		onStart();
		CallLuaMethod("startFreeSpin");
	}
	/// <summary>
	/// Outside free spins it does nothing and returns false. Otherwise it advances to the next
	/// queued spin, starts it after delay and returns true. After the last spin it shows the total
	/// in a message box, or finishes at once when the total is 0, and returns false so the caller's
	/// auto-spin step still runs.
	/// </summary>
	private bool doNextFree(float delay){
		if(m_bStartFree){
			m_iFreeCount++;
		    if(m_iFreeCount >= m_oFreeDataList.Count){
				if(m_iFreeTotalWin > 0){
					SC_MessageBox.show("Congratulations,FreeSpin total win " + NumberUtil.formatAddDou(m_iFreeTotalWin.ToString()) + "!"
					,new Color(255.0f/255.0f,255.0f/255.0f,255.0f/255.0f),"hallnew","Ok",doFreeSpinFinish,null,null,null,null,null);
		    	}else{
					doFreeSpinFinish(null);
				}
			}else{
				m_pResult = m_oFreeDataList[m_iFreeCount] as LuaTable;            	
				LeanTween.delayedCall(delay,onStart);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Leaves free-spin mode and clears the queue, index and total so a later round starts from
	/// index 0, then tells Lua endFreeSpin.
	/// </summary>
	private void doFreeSpinFinish(object obj){		
		m_bStartFree = false;
		m_oFreeDataList.Clear();
		m_iFreeCount = 0;
		m_iFreeTotalWin = 0;
		CallLuaMethod("endFreeSpin");
	}
	/// <summary>
	/// Every Lua callback goes through the SC_LuaBehaviour found in Init, so Init must have
	/// succeeded.
	/// </summary>
	private void CallLuaMethod(string funName){
		m_pBaseLua.CallMethod(funName);
	}
	/// <summary>
	/// Shows the win amount for tier index 0 (plain), 1 (big) or 2 (mega) under the parent. The
	/// NumberAnimation prefab is loaded once, and each call makes a new copy that counts up to
	/// iWinNum. The scoring sound is kept so onStart can stop it. Big and mega prefabs are loaded
	/// and instantiated only when not already present.
	/// </summary>
	private void showWin(int index,int iWinNum){
		switch(index){
		case 0:			
			if(!m_pWin){
				m_pWin = new GameObject("Win");
			}
			m_pWin.transform.parent = transform.parent.transform;
			m_pWin.transform.localScale = Vector3.one;
			m_pWin.transform.localPosition = Vector3.zero;
			if(!m_pNumberObj){
				m_pNumberObj = m_pBundle.LoadAsset("NumberAnimation",typeof(GameObject)) as GameObject;
			}
			m_pNumber = UnityEngine.Object.Instantiate(m_pNumberObj) as GameObject;
			if(m_pNumber){
				m_pNumber.transform.parent = m_pWin.transform;
				m_pNumber.transform.localScale = Vector3.one;
				m_pNumber.transform.localPosition = new Vector3(20.0f,0f,0f);
				SC_LuaSlotNumberAnimation num = m_pNumber.gameObject.GetComponent<SC_LuaSlotNumberAnimation>();
				if(num){
					num.LoopNumbers(iWinNum);
					scoring = SlotSoundManager.SCORE();
				}
			}
			break;
		case 1:
			if(!m_pBigWin){
				if(!m_pBigWinObj){
					m_pBigWinObj = m_pBigBundle.LoadAsset("BigWin",typeof(GameObject)) as GameObject;
				}
				if(m_pBigWinObj){
					m_pBigWin = UnityEngine.Object.Instantiate(m_pBigWinObj) as GameObject;
				}
			}
			m_pBigWin.transform.parent = transform.parent.transform;
			m_pBigWin.transform.localScale = Vector3.one;
			m_pBigWin.transform.localPosition = Vector3.zero;
			// Sets the Mobile/Particles/Alpha Blended shader on the particle system's
			// sharedMaterial. Because the material is shared, every renderer using it changes too.
			m_pBigWin.transform.FindChild("Image").FindChild("Particle System").GetComponent<ParticleSystemRenderer>().sharedMaterial.shader = Shader.Find("Mobile/Particles/Alpha Blended");
			if(!m_pNumberObj){
				m_pNumberObj = m_pBundle.LoadAsset("NumberAnimation",typeof(GameObject)) as GameObject;
			}
			m_pNumber = UnityEngine.Object.Instantiate(m_pNumberObj) as GameObject;
			if(m_pNumber){
				m_pNumber.transform.parent = m_pBigWin.transform;
				m_pNumber.transform.localScale = Vector3.one;
				m_pNumber.transform.localPosition = new Vector3(20.0f,-165f,0f);
				SC_LuaSlotNumberAnimation num = m_pNumber.gameObject.GetComponent<SC_LuaSlotNumberAnimation>();
				if(num){
					num.LoopNumbers(iWinNum);
					scoring = SlotSoundManager.SCORE();
				}
			}
			break;
		case 2:
			if(!m_pMegaWin){
				if(!m_pMegaWinObj){
					m_pMegaWinObj = m_pMegaBundle.LoadAsset("MegaWin",typeof(GameObject)) as GameObject;
				}
				if(m_pMegaWinObj){
					m_pMegaWin = UnityEngine.Object.Instantiate(m_pMegaWinObj) as GameObject;
				}
			}
			m_pMegaWin.transform.parent = transform.parent.transform;
			m_pMegaWin.transform.localScale = Vector3.one;
			m_pMegaWin.transform.localPosition = Vector3.zero;
			m_pMegaWin.transform.FindChild("Image").FindChild("Particle System").GetComponent<ParticleSystemRenderer>().sharedMaterial.shader = Shader.Find("Mobile/Particles/Alpha Blended");
			if(!m_pNumberObj){
				m_pNumberObj = m_pBundle.LoadAsset("NumberAnimation",typeof(GameObject)) as GameObject;
			}
			m_pNumber = UnityEngine.Object.Instantiate(m_pNumberObj) as GameObject;
			if(m_pNumber){
				m_pNumber.transform.parent = m_pMegaWin.transform;
				m_pNumber.transform.localScale = Vector3.one;
				m_pNumber.transform.localPosition = new Vector3(20.0f,-165f,0f);
				SC_LuaSlotNumberAnimation num = m_pNumber.gameObject.GetComponent<SC_LuaSlotNumberAnimation>();
				if(num){
					num.LoopNumbers(iWinNum);
					scoring = SlotSoundManager.SCORE();
				}
			}
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// True from onStart until every strip has stopped.
	/// </summary>
	public bool isStart(){
		return m_bStart;
	}
	/// <summary>
	/// True once the slide-in started by Init has finished.
	/// </summary>
	public bool isReady(){
		return m_bReady;
	}
	/// <summary>
	/// Shows 1-based payline line, creating it on first use, and tints it with its palette colour.
	/// Numbers outside 1 to 25 are ignored. With bCross above 0 the line blinks between a 60% grey
	/// tint and white every 0.4 s through tintOk; otherwise the line sound plays once.
	/// </summary>
	public void showLine(object obj){
		Hashtable t = obj as Hashtable;
		int index = (int)t["line"];
		int isCross = (int)t["bCross"];
        if(index < 1 || index > MAX_LINE_NUM)
            return;
        Transform tr = m_oLineList[index - 1];
        if(!tr)
            tr = onCreateLines(index);
        if(tr)
        {
            tr.gameObject.SetActive(true);
            Image image = tr.transform.GetComponent<Image>();
            image.color = m_oColorList[index - 1];	
			if(isCross > 0){
				image.CrossFadeColor(new Color(0.6f,0.6f,0.6f),0.4f,true,false);
				LTDescr descr = LeanTween.delayedCall(0.4f,tintOk);
				Hashtable tab = new Hashtable();
				tab["img"] = image;
				tab["tag"] = 0;
				descr.setOnCompleteParam(tab);
			}else{
				SlotSoundManager.LINE();
			}
        }
	}
	/// <summary>
	/// Alternates the tint every 0.4 s. It stops rescheduling once the line's object is inactive
	/// when it fires, as happens after disAllLine.
	/// </summary>
	private void tintOk(object obj){
		Hashtable t = obj as Hashtable; 
		Image image = t["img"] as Image;
		int colorTag = (int)t["tag"];
        if(!image.gameObject.activeSelf)
            return;
		if(colorTag == 0){
			image.CrossFadeColor(new Color(1,1,1),0.4f,true,false);
			colorTag = 1;
		}else{
			image.CrossFadeColor(new Color(0.6f,0.6f,0.6f),0.4f,true,false);
			colorTag = 0;
		}
		if(image.gameObject.activeSelf){
			LTDescr descr = LeanTween.delayedCall(0.4f,tintOk);
		    Hashtable tab = new Hashtable();
			tab["img"] = image;
			tab["tag"] = colorTag;
			descr.setOnCompleteParam(tab);
		}
	}
    /// <summary>
    /// Resolves a position code to a cell on the result strips. Codes 0-4 are Image1, 5-9 Image2
    /// and A-E Image3 of strips 0 to 4 in order. Any other code returns null, which
    /// showIconAnimationByPos ignores.
    /// </summary>
    private Transform GetIcon(string pos)
    {
        
        switch(pos)
        {
            case "0":
                return m_oTransformList[0].FindChild("Image1");
            case "1":
                return m_oTransformList[1].FindChild("Image1");
            case "2":
                return m_oTransformList[2].FindChild("Image1");
            case "3":
                return m_oTransformList[3].FindChild("Image1");
            case "4":
                return m_oTransformList[4].FindChild("Image1");
            case "5":
                return m_oTransformList[0].FindChild("Image2");    
            case "6":
                return m_oTransformList[1].FindChild("Image2");
            case "7":
                return m_oTransformList[2].FindChild("Image2");
            case "8":
                return m_oTransformList[3].FindChild("Image2");
            case "9":
                return m_oTransformList[4].FindChild("Image2");
            case "A":
                return m_oTransformList[0].FindChild("Image3");
            case "B":
                return m_oTransformList[1].FindChild("Image3");
            case "C":
                return m_oTransformList[2].FindChild("Image3");
            case "D":
                return m_oTransformList[3].FindChild("Image3");
            case "E":
                return m_oTransformList[4].FindChild("Image3");
            default:
                break;
        }
        return null;
    }
}
