/*
 * Drives the startup update screen: it asks the update server for the package list, downloads
 * newer resource packages and then hands over to GameManager. Start registers the connect,
 * disconnect, list and notice handlers and starts a 0.5-second coroutine that starts the game
 * unless _onConnect stops it first. Once the server connects, the list request goes out and a
 * 5-second fallback starts. _recUpdateList cancels that fallback and either takes the app-update
 * path or downloads packages one at a time before calling _startGame. Update shows download
 * progress and then a three-second fill, and loadEnd waits for the fill to finish before entering
 * the hall.
 */
using NetWork;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UpdateManager : MonoBehaviour
{
	public static UpdateManager instance;

	public GameObject updateWindow;

	private UILabel updateText;

	private UIProgressBar updateProgress;

	private UILabel curVersion;

	private string updateFile;

	public GameObject IosObjct;

	private int _maxVersion;

	private int _maxAppVer;

	private string uin = "0";

	private int source;

	private float beginLoad;

	private void Awake()
	{
		// The language table is chosen before anything reads LanguageMgr text.
		string cULLanguage = "tDictLanguage";
		if (I2.Loc.LanguageManager.CurrentLanguage == "en_US")
		{
			cULLanguage = "tDictLanguage_en_US";
		}
		Singleton<LanguageMgr>.instance.resetDictLanguage(cULLanguage);
		UpdateManager.instance = this;
		// Defaults to 1; Start replaces it with the saved value when one exists.
		Global.nAutoUpdate = 1;
		this.source = CConfigManage.getSource(false);
		this.uin = PlayerPrefs.GetString("uin", "0");
		if (this.IosObjct != null)
		{
			if (!GameManager.instance.getNewControlFlag())
			{
				this.IosObjct.SetActive(false);
			}
			else
			{
				this.IosObjct.SetActive(Singleton<FlagManager>.instance.isShowLogo());
			}
		}
	}

	private void OnDestroy()
	{
		NetManager.Instance.DisConnect(SEVER_TYPE.UPDATE_SERVER);
		MessageManager.unregister(110105);
	}

	private void Start()
	{
		DebugProcess.addLog("_____________________________________________________________________________________");
		this._getVersion();
		// The saved version is used unless it is below the build's verCode; e.g. saved 1005 with
		// verCode 1010 → 1010 is used and saved.
		if (PlayerPrefs.HasKey("version"))
		{
			Global.version = PlayerPrefs.GetInt("version");
		}
		if (Global.version < Global.verCode)
		{
			Global.version = Global.verCode;
			PlayerPrefs.SetInt("version", Global.version);
		}
		this._maxVersion = Global.version;
		this.updateText = this.updateWindow.transform.Find("Label").gameObject.GetComponent<UILabel>();
		this.updateProgress = this.updateWindow.transform.Find("Progress").gameObject.GetComponent<UIProgressBar>();
		this.curVersion = this.updateWindow.transform.Find("Version").gameObject.GetComponent<UILabel>();
		// Only the last four digits are shown, e.g. version 120345 → 345.
		this.curVersion.text = string.Format(LanguageMgr.getValue(150125), Global.verName, Global.version % 10000);
		// Connect and disconnect arrive as events -1 and -2; both handlers ignore every server
		// except the update server.
		EventSystem.register(-1, new onEventFunc(this._onConnect), 1);
		EventSystem.register(-2, new onEventFunc(this._onDisconnect), 1);
		MessageManager.register(110101, new MessageHandle(this._recUpdateList));
		MessageManager.register(110105, new MessageHandle(this._recNotice));
		this.updateText.text = LanguageMgr.getValue(130376);
		if (PlayerPrefs.HasKey("AutoUpdate"))
		{
			Global.nAutoUpdate = PlayerPrefs.GetInt("AutoUpdate");
		}
		base.StartCoroutine("_connectUpdateServer");
	}

	private IEnumerator _connectUpdateServer()
	{
		yield return new WaitForSeconds(0.5f);
		this._startGame();
		yield break;
	}

	private void _onConnect(int id, object parm)
	{
		Debug.LogError("_onConnect_onConnect_onConnect_onConnect");
		servInfo info = parm as servInfo;
		if (info == null)
		{
			return;
		}
		if (info.nType != SEVER_TYPE.UPDATE_SERVER)
		{
			return;
		}
		Debug.LogError("_onConnect_onConnect_onConnect_onConnect" + info.strServer);
		FishStructs.UpdateListRequest req = new FishStructs.UpdateListRequest();
		req.version = (uint)Global.version;
		req.source = (uint)this.source;
		NetManager.Instance.sendMessage(req, SEVER_TYPE.UPDATE_SERVER);
		this.requestNotice();
		Singleton<FlagManager>.instance.reqSwitch();
		this.updateText.text = LanguageMgr.getValue(130380);
		// Stopping the 0.5 s coroutine keeps the game from starting before the list arrives; the 5
		// s coroutine becomes the fallback if no list comes.
		base.StopCoroutine("_connectUpdateServer");
		base.StartCoroutine("_startWhenTimeout");
		string step = "B001";
		string extra = "&state=1";
		UserOperator.sendOparation(step, extra);
	}

	private IEnumerator _startWhenTimeout()
	{
		yield return new WaitForSeconds(5f);
		this._startGame();
		yield break;
	}

	private void _onDisconnect(int id, object parm)
	{
		servInfo info = parm as servInfo;
		if (info == null)
		{
			return;
		}
		if (info.nType != SEVER_TYPE.UPDATE_SERVER)
		{
			return;
		}
		// Once these are unregistered, a later reconnect does not resend the list request; the 5 s
		// fallback, if running, still starts the game.
		EventSystem.unregEvent(-1, new onEventFunc(this._onConnect), 1);
		EventSystem.unregEvent(-2, new onEventFunc(this._onDisconnect), 1);
		MessageManager.unregister(110101);
	}

	private void _recUpdateList(int id, byte[] buff)
	{
		FishStructs.UpdateListResponse received = new FishStructs.UpdateListResponse(buff);
		base.StopCoroutine("_startWhenTimeout");
		DebugProcess.addLog("List count:" + received.pkg_list.Count);
		if (received.pkg_list.Count > 0)
		{
			string newAppPath = string.Empty;
			int newAppVer = 0;
			int newVer = 0;
			Dictionary<string, FishStructs.PkgVersionList> fileList = new Dictionary<string, FishStructs.PkgVersionList>();
			foreach (FishStructs.PkgVersionList pkg in received.pkg_list)
			{
				// vertype 1 entries are handled as resource packages keyed by file name, and
				// vertype 999 entries as app packages; entries of other types are ignored.
				if (pkg.vertype == 1u)
				{
					string filename = Path.GetFileNameWithoutExtension(pkg.furl);
					// For a repeated name the highest version wins; e.g. "ui" at 3 and then at 5
					// keeps 5, and a later 4 is ignored.
					if (fileList.ContainsKey(filename))
					{
						if ((ulong)fileList[filename].version < (ulong)pkg.version)
						{
							fileList[filename] = pkg;
						}
					}
					else
					{
						fileList[filename] = pkg;
					}
					// Highest resource version across all packages; it becomes _maxVersion, which
					// updateLocalVersion saves after loading.
					if ((long)((ulong)pkg.version) > (long)((ulong)newVer))
					{
						newVer = (int)pkg.version;
					}
				}
				else if (pkg.vertype == 999u)
				{
					if ((int)pkg.version > newAppVer)
					{
						newAppPath = pkg.furl;
						newAppVer = (int)pkg.version;
					}
				}
			}

			// The app path takes precedence: resource packages are skipped, and _startGame is not
			// called on this path.
			if (newAppVer > 0)
			{
                this._maxAppVer = newAppVer;
                string step = "B002";
                string extra = "&newver=" + newAppVer;
                string ver = newAppVer.ToString();
                UserOperator.sendOparation(step, extra);
                Caching.CleanCache();
                this._updateApp(newAppPath);
            }
			else
			{
				if (newVer > 0)
				{
					this._maxVersion = newVer;
				}
				// If no entry had vertype 1, the dictionary is empty and the coroutine goes
				// straight to _startGame.
				base.StartCoroutine(this._downloadFiles(fileList));
			}
		}
		else
		{
			this._startGame();
		}
	}

	private IEnumerator _downloadFiles(Dictionary<string, FishStructs.PkgVersionList> filelist)
	{
		int index = 1;
		int count = filelist.Count;
		string step = "B004";
		string extra = string.Empty;
		string ver = Global.version.ToString();
		foreach (FishStructs.PkgVersionList file in filelist.Values)
		{
			step = "B004";
			extra = string.Concat(new object[]
			{
				"&newver=",
				this._maxVersion,
				"&pkgidx=",
				index,
				"&pkgcnt=",
				count
			});
			UserOperator.sendOparation(step, extra);
			this.updateFile = Path.GetFileNameWithoutExtension(file.furl);
			// Each load is awaited before it is reported and the next one starts, so packages
			// download one at a time.
			yield return base.StartCoroutine(Singleton<AssetManager>.instance.loadAsset(file.furl, (int)file.version));
			step = "B005";
			extra = string.Concat(new object[]
			{
				"&newver=",
				this._maxVersion,
				"&pkgidx=",
				index,
				"&pkgcnt=",
				count,
				"&state=1"
			});
			UserOperator.sendOparation(step, extra);
			index++;
		}
		this._startGame();
		yield break;
	}

	public void updateLocalVersion()
	{
		// The saved version stays as it was if any asset failed, and it is only ever raised, never
		// lowered.
		if (!Singleton<AssetManager>.instance.AllAssetsUpdateSuccess)
		{
			DebugProcess.addError("Some Assets load fail. Cannot update version");
			return;
		}
		if (this._maxVersion > Global.version)
		{
			Global.version = this._maxVersion;
			PlayerPrefs.SetInt("version", this._maxVersion);
		}
	}

	private void _startGame()
	{
		// Called from the startup or timeout coroutine, the list handler or the download loop.
		// Setting beginLoad switches Update from download progress to the timed fill.
		MessageManager.unregister(110101);
		EventSystem.unregEvent(-1, new onEventFunc(this._onConnect), 1);
		EventSystem.unregEvent(-2, new onEventFunc(this._onDisconnect), 1);
		GameManager.instance.enabled = true;
		GameManager.instance.SetUserInfo(sc.gameManager.fishUid, sc.gameManager.token, sc.gameManager.stones);
		this.updateText.text = LanguageMgr.getValue(130381);
		this.beginLoad = Time.time;
	}

	public long GetExchangeGolds()
	{
		string str = sc.gameManager.exchangeGolds;
		// long.Parse throws on null or non-numeric text.
		long temp = long.Parse(str);
		return temp;
	}

	private void Update()
	{
		// beginLoad stays 0 until _startGame runs; until then the bar follows the asset manager's
		// current download.
		if (this.beginLoad == 0f)
		{
			if (Singleton<AssetManager>.instance.www != null)
			{
				this.updateText.text = LanguageMgr.getValue(130382);
				this.updateProgress.value = Singleton<AssetManager>.instance.www.progress;
			}
			return;
		}
		// Fills linearly over three seconds, e.g. 1.5 s after _startGame → 0.5, capped at 1.
		float value = (Time.time - this.beginLoad) / 3f;
		this.updateProgress.value = ((value >= 1f) ? 1f : value);
	}

	public IEnumerator loadEnd()
	{
		this.updateLocalVersion();
		this.updateText.text = LanguageMgr.getValue(130383);
		yield return new WaitForSeconds(0.1f);
		// The exact comparison works because Update clamps the value to exactly 1f.
		while (this.updateProgress.value != 1f)
		{
			yield return new WaitForSeconds(0.1f);
		}
		UpdateManager.instance.enterGameHall();
		GameManager.instance.startConnectCoroutine();
		yield break;
	}

	private void requestNotice()
	{
		FishStructs.UpdateSvrNoticeRequest req = new FishStructs.UpdateSvrNoticeRequest();
		req.version = (uint)Global.language;
		req.channel = Global.channel;
		NetManager.Instance.sendMessage(req, SEVER_TYPE.UPDATE_SERVER);
	}

	public void enterGameHall()
	{
		// The window and this component are destroyed only while the window reference is set.
		if (this.updateWindow != null)
		{
			UnityEngine.Object.Destroy(this.updateWindow);
			UnityEngine.Object.Destroy(this);
		}
	}

	private void _recNotice(int id, byte[] buff)
	{
		GameManager.instance.isGetBullet = true;
		FishStructs.UpdateSvrNoticeRespone received = new FishStructs.UpdateSvrNoticeRespone(buff);
		Singleton<BulletinManager>.instance._listNum = received.data.Count;
		Singleton<BulletinManager>.instance._textList = received.data;
		DebugProcess.addLog("公告：" + received.data.Count);
	}

	private void _getVersion()
	{
	}

	private void _updateApp(string path)
	{
	}

	private void download(string s)
	{
		// Expects "text|progress"; e.g. "Loading|0.4" sets the label to Loading and the bar to
		// 0.4. Without a '|', ss[1] throws.
		string[] ss = s.Split(new char[]
		{
			'|'
		});
		this.updateText.text = ss[0];
		this.updateProgress.value = float.Parse(ss[1]);
	}

	private void appDownloadEnd(string str)
	{
		string step = "B003";
		string extra = "&newver=" + this._maxAppVer + "&state=1";
		UserOperator.sendOparation(step, extra);
	}
}
