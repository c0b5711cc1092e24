/*
 * Drives a loading screen made of a fill-image progress bar, a light image that slides with the
 * fill, and a percentage label. SetProgress sets progress directly, while SetProgressAuto makes
 * Update animate the bar toward a target. onlyOne gives other code, such as GlobalGenerator,
 * access to the instance.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SLua;

	[CustomLuaClass]
	public class GameLoading:MonoBehaviour {

	public Image progressBar;
    public Text txtTips;

	public string Tips;                     //显示文字

	public float speed = 0.02f;				//速度
	public bool isAuto;						//是否自动
	public float currValue;					//当前值
	public Action onComplete;				//完成时的操作

	public Image lightImage;				//光条
	public Vector3 lightPos;				//光条位置
	public float progressBarW = 414;		//总长度
	private string lang;

	public Font texFont;

	public static GameLoading onlyOne = null;

	/// <summary>
	/// Requires lightImage and progressBar to be assigned. It hides the screen until Show is called
	/// and records the light's start position and the bar width for later offsets.
	/// </summary>
	void Awake () {

		onlyOne = this;
		gameObject.SetActive (false);
		currValue=0;
		lightPos = lightImage.transform.localPosition;
		progressBarW = progressBar.rectTransform.sizeDelta.x;

	    Tips = "Loading ";

		lang = I2.Loc.LanguageManager.CurrentLanguage;
	}

	void Start () {






	}

	public void Show()
	{
		gameObject.SetActive (true);
	}
	
	void Update () {
		if (isAuto)
		{
			progressBar.fillAmount += speed;
			// Once the fill reaches the target it is clamped there. Auto mode ends only when
			// onComplete is set; with none, the bar keeps clamping every frame.
			if (progressBar.fillAmount >= currValue)
			{
				progressBar.fillAmount = currValue;
				if (onComplete != null)
				{
					isAuto = false;
					onComplete ();
				}
			}

			// The light moves right by width times fill, so width 414 at fill 0.5 puts it 207
			// units from its start.
			lightImage.transform.localPosition = new Vector3 (lightPos.x + progressBarW*progressBar.fillAmount,lightPos.y,lightPos.z);
		}


	}

	public void SetProgress(float progress)
	{

		// Values above 1 are capped at 1; negative values pass through unchanged.
		if (progress > 1) {
			progress = 1;
		}

		progressBar.fillAmount = progress;

		lightImage.transform.localPosition = new Vector3 (lightPos.x + progressBarW*progress,lightPos.y,lightPos.z);

		if (txtTips!=null) {

			// Ceil rounds up, so a progress of 0.421 shows as 43%.
			txtTips.text = Tips + Mathf.Ceil(progress*100)+"%";

		}



	}
	
	public void ShowTips(string tips)
	{
        if (txtTips != null)
        {
            txtTips.text = tips;
        }
		
	}
	
	public void SetProgressAuto(Action _onComplete, float value)
	{
		isAuto = true;
		onComplete = _onComplete;
		currValue = value;
	}

	public void Hide()
	{
		gameObject.SetActive (false);
		progressBar.fillAmount = 0;
	}
}
