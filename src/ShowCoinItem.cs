/*
 * One coin-stack display. show resets the stack, then a coroutine grows the coin column step by
 * step while the label counts up toward the score. After a delay the stack fades out and is
 * recycled. Each move from ShowCoin slides it sideways and swaps its icon, and the fourth move
 * releases it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ShowCoinItem : MonoBehaviour {
	private UISprite theCoin;
	private UISprite theIcon;
	private UILabel theLabel;
	private Transform theScore;
	private Transform _theTransform;
	private UIWidget theWidget;
	/// <summary>
	/// Number of moves since the last show; the fourth move releases the stack.
	/// </summary>
	private int theIndex;
	private TweenAlpha theAlphatTween;

	void Update()
	{
	}

	public void Awake()
	{
		theWidget 	= gameObject.GetComponent<UIWidget>();
		_theTransform 	= transform;
		// The Score and GoldCoinColTop children are optional, so the icon, label and coin
		// references stay null when those children are absent.
		theScore 		= _theTransform.FindChild("Score");
		if(theScore != null) {
			theIcon 		= theScore.GetComponent<UISprite>();
			theLabel		= theScore.Find("Label").GetComponent<UILabel>();
		}
		
		Transform tf = _theTransform.Find("GoldCoinColTop");
		if(tf != null) {
			theCoin		= tf.Find("Coin").GetComponent<UISprite>();
		}
	}
	
	public void show(int score, int rm){
		setCoin(0);
		theLabel.text = string.Empty;
		theIndex = 0;
		theWidget.alpha = 1;
		theIcon.spriteName = "Image_Ratedisplay1";
		StartCoroutine(setCoinOverlay(score, rm));
	}
	public void move(float x)
	{
		theIndex += 1;
		// A stack shown at position 0 is moved three times. The fourth move, triggered by the
		// fourth newer stack, recycles it, so at most four stacks are visible.
		if (theIndex >= 4) {
			release();
		} else {
			changeIcon();
			// Slides the stack by x over 0.15 seconds, starting from where it is now.
			SC_Tween.DOLocalMoveX(_theTransform, _theTransform.localPosition.x + x, 0.15f);
		}
	}
	public void release() 
	{ 
		if(theAlphatTween != null)
		{
			Destroy(theAlphatTween);
		}
		// Alpha is set to 0 and the tween reference is cleared before the object goes back to the
		// pool, so reuse starts from a clean state.
		theWidget.alpha = 0;
		theAlphatTween = null;
		gameObject.SetActive(false);
		ResourceManager.recycle(gameObject);
	}

	private void changeIcon() {
		if(theIcon == null) {
			return;
		}

		// Alternates between the two icons on each move.
		if("Image_Ratedisplay1" == theIcon.spriteName) {
			theIcon.spriteName = "Image_Ratedisplay3";
		} else {
			theIcon.spriteName = "Image_Ratedisplay1";
		}

	}
	
	///flag = true set angle = 180
	public void setRotate(bool flag){
		if(theScore != null){
			if(flag){
				// A zero-duration DOTween rotation sets the angle at once.
				theScore.transform.DOLocalRotate (new Vector3 (0, 0, 180), 0);
			}else{
				theScore.transform.DOLocalRotate (Vector3.zero, 0);
			}
		}
	}

	/// <summary>
	/// Column height is 5 per coin, and the score label sits 5 units per coin plus a fixed 20 above
	/// the base. For example, count 3 gives height 15 and label y 35.
	/// </summary>
	private void setCoin(int count) {
		if(theCoin != null) {
			theCoin.height = 5 * count;
		}
		if(theScore != null) {
			theScore.localPosition = new Vector3(0, 5*(count+4), 0);
		}
	}

	/// <summary>
	/// For step i, the label shows rm on step 0 and i*rm after that, capped at the score; the final
	/// label is always the full score. The fade then takes 0.1 seconds after a delay of 1 second
	/// plus 0.001 per step, and release runs when it finishes.
	/// </summary>
	IEnumerator setCoinOverlay(int score, int rm) {
		int count = getCoinNum(score, rm);

		for (int i =0 ; i < count; i++) 
		{
			
			setCoin(i);
			int current = 0;
			if (i == 0) {
				current = rm;
			} else {
				current = i * rm;
			}
			
			if (current > score) {
				current = score;
			}
			theLabel.text = current.ToString();
			yield return new WaitForSeconds (0.001f);
			
		}
		
		theLabel.text = score.ToString();

		float delay = 1.0f + count * 0.001f;
		theAlphatTween = TweenAlpha.Begin (gameObject, 0.1f, 0);
		theAlphatTween.delay = delay;
		theAlphatTween.AddOnFinished (release);
	}
	
	/// <summary>
	/// The coin count grows as (score/rm*500)^0.4, truncated, minus 10, and is fixed at 80 once
	/// score/rm reaches 150. For example, score 1000 with rm 10 gives 100, and 50000^0.4 is about
	/// 75.8, so 75 minus 10 gives 65 coins. A ratio of 0 gives -10, so the growth loop does not
	/// run.
	/// </summary>
	private int getCoinNum(int score, int rm){
		int cnum = 0;
		int num = score/rm;
		if(num >=150)
		{
			cnum = 80;
		}
		else{
			cnum = (int)Mathf.Pow(num*500, 0.4f)-10;
		}
		return cnum;
	}
}
