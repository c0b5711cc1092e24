/*
 * Settings panel that loads saved display, chat and sound choices into its widgets when shown and
 * writes them back on submit. Show(true) sets the hall sub-state, fills the toggles from
 * PlayerPrefs and the sliders from the current volumes, and copies the joystick type from the
 * shoot manager's input manager into _RockerState. The rocker controls edit only that field until
 * Submit hands it to setJoystick, while the two sliders apply their volumes as they move. Submit,
 * Cancel and Close all end in Show(false), which restores the hall window.
 */
using UnityEngine;
using FishStructs;
using FishPlayerData;

public class SetWindow : MonoBehaviour {
	
	public GameObject widgetButtonSubmit;

	public GameObject widgetButtonCancel;

	public GameObject widgetButtonClose;

	public UIToggle widgetToggleImageTexture;
	
	public UIToggle widgetToggleImageParticle;
	
	public UISlider widgetSliderVoiceBack;

	public UISlider widgetSliderVoiceSound;

	public UIToggle widgetToggleGameChat;
	
	public UIToggle widgetToggleGameSpriteNum;

	private GameObject gobjWindow;

	private static SetWindow instance;
	/// <summary>
	/// Working copy of the joystick side: LEFT, RIGHT or NULL. initRocker overwrites it each time
	/// the panel is shown.
	/// </summary>
	private CInputManager.JOYSTICK_TYPE _RockerState = CInputManager.JOYSTICK_TYPE.LEFT;
	public GameObject rockerState;

	public GameObject rockerToggle;
	public GameObject rockerToggleBg;
	public GameObject rockerThumb;
	public UISprite rockerCheck;
	/// <summary>  
	/// The instance.  
	/// </summary>  
	public static SetWindow Instance
	{  
		get  
		{  
			return instance;  
		}  
	}

	private void Awake()
	{
		instance = this;

		UIEventListener.Get(widgetButtonSubmit).onClick =  delegate(GameObject go) {  
			Submit();
		};
		UIEventListener.Get(widgetButtonCancel).onClick =  delegate(GameObject go) {  
			Cancel();
		};
		UIEventListener.Get(widgetButtonClose).onClick =  delegate(GameObject go) {  
			Close();
		};

		// Slider changes take effect immediately, and Cancel and Close do not restore the earlier
		// volume.
		EventDelegate.Add(widgetSliderVoiceBack.onChange,VoiceBackChange);
		EventDelegate.Add(widgetSliderVoiceSound.onChange,VoiceSoundChange);

		UIEventListener.Get(rockerToggleBg).onClick = delegate(GameObject go) 
		{
			onRocker();
		};

		UIEventListener.Get(rockerState).onClick = delegate(GameObject go) 
		{
			onRockerCheck();
		};

		gobjWindow = this.transform.Find("Window").gameObject;
	}

	public void Show(bool visible)
	{
		gobjWindow.GetComponent<ShowAnimation>().Show(visible);
		if(visible)
		{
			//refresh panel data
			MainApp.Instance.SetHallSubState(8);
			InitWindow();
		}
		else
		{
			MainApp.Instance.SetHallSubState(0);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
			if(Singleton<SceneManager>.instance.IsInGame)
			{
				SingletonMonoBehavior<ButtonShow>.instance.hideButtons();
			}
		}
		//摇杆功能初始化
		if(visible)
		{
			this.initRocker();
		}
	}
	
	private void InitWindow()
	{
		// A missing key reads as 0, so each toggle starts off until Submit has stored 1.
		widgetToggleImageTexture.value = (PlayerPrefs.GetInt("ToggleImageTexture") == 1);
		widgetToggleImageParticle.value = (PlayerPrefs.GetInt("ToggleImageParticle") == 1);

		//是否屏蔽聊天
		widgetToggleGameChat.value = (PlayerPrefs.GetInt("ToggleGameChat") == 1);


		//是否屏蔽3屏，9屏，30屏动画
		widgetToggleGameSpriteNum.value = (PlayerPrefs.GetInt("ToggleGameSpriteNum") == 1);

		widgetSliderVoiceBack.value = Singleton<SoundProcess>.instance.GetSoundVolume();
		widgetSliderVoiceSound.value = NGUITools.soundVolume;
	}

	void VoiceBackChange()
	{
		Singleton<SoundProcess>.instance.ChangeVolume(widgetSliderVoiceBack.value);
		Singleton<SoundProcess>.instance.SaveVolume();
	}
	
	void VoiceSoundChange()
	{
		NGUITools.soundVolume = widgetSliderVoiceSound.value;
	}
	public void initRocker()
	{
		this._RockerState = SingletonMonoBehavior<ShootManager>.instance.inputMgr.joyStickType;
		this.showRocker ();
	}
	/// <summary>
	/// NULL hides both the check mark and the slide toggle. LEFT or RIGHT shows them and moves the
	/// thumb to match.
	/// </summary>
	private void showRocker()
	{
		if (this._RockerState == CInputManager.JOYSTICK_TYPE.NULL) {
			this.rockerCheck.gameObject.SetActive(false);
			this.rockerToggle.gameObject.SetActive(false);
		} else {
			this.rockerCheck.gameObject.SetActive(true);
			this.rockerToggle.gameObject.SetActive(true);
			this.setThumbPosition(_RockerState);
		}
	}
	/// <summary>
	/// Places the thumb from _RockerState. For a background 100 wide, RIGHT puts it 90 to the right
	/// of the background's position and any other state puts it 7 to the right.
	/// </summary>
	private void setThumbPosition(CInputManager.JOYSTICK_TYPE type)
	{
		float width = this.rockerToggleBg.GetComponent<UISprite> ().width;
		if (this._RockerState == CInputManager.JOYSTICK_TYPE.RIGHT) {
			this.rockerThumb.transform.localPosition = this.rockerToggleBg.transform.localPosition + new Vector3(width - 10, 0, 0); 
		} else {
			this.rockerThumb.transform.localPosition = this.rockerToggleBg.transform.localPosition + new Vector3(7, 0, 0); 
		}

	}
	/// <summary>
	/// Flips between LEFT and RIGHT. In NULL nothing changes, and the toggle is hidden then anyway.
	/// </summary>
	private void onRocker()
	{
		if (this._RockerState == CInputManager.JOYSTICK_TYPE.LEFT) {
			this._RockerState = CInputManager.JOYSTICK_TYPE.RIGHT;
		}else if (this._RockerState == CInputManager.JOYSTICK_TYPE.RIGHT) {
			this._RockerState = CInputManager.JOYSTICK_TYPE.LEFT;
		}
		this.showRocker ();
	}
	
	//开关摇杆
	private void onRockerCheck()
	{
		// The check mark is visible exactly when the state is not NULL, so this switches between
		// NULL and LEFT; a previous RIGHT choice is not kept.
		if(this.rockerCheck.gameObject.activeInHierarchy == true) {
			this._RockerState = CInputManager.JOYSTICK_TYPE.NULL;
		} else {
			this._RockerState = CInputManager.JOYSTICK_TYPE.LEFT;
		}
		this.showRocker ();
	}

	private void Submit()
	{
		// Each toggle is stored as 1 or 0, matching the == 1 test in InitWindow.
		if(widgetToggleImageTexture.value)
				PlayerPrefs.SetInt("ToggleImageTexture",1);
			else
				PlayerPrefs.SetInt("ToggleImageTexture",0);
			
		if(widgetToggleImageParticle.value)
				PlayerPrefs.SetInt("ToggleImageParticle",1);
			else
				PlayerPrefs.SetInt("ToggleImageParticle",0);
			
		if(widgetToggleGameChat.value)
				PlayerPrefs.SetInt("ToggleGameChat",1);
			else
				PlayerPrefs.SetInt("ToggleGameChat",0);

		if(widgetToggleGameSpriteNum.value)
			PlayerPrefs.SetInt("ToggleGameSpriteNum",1);
		else
		    PlayerPrefs.SetInt("ToggleGameSpriteNum",0);

		NGUITools.soundVolume = widgetSliderVoiceSound.value;
		// Only here does the edited joystick state reach the input manager; closing any other way
		// discards it.
		SingletonMonoBehavior<ShootManager>.instance.inputMgr.setJoystick(_RockerState);
		this.Show(false);
	}

	private void Cancel()
	{
		this.Show(false);
	}

	void Close()
	{
		this.Show(false);
	}
}
