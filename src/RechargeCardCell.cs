/*
 * Shows one exchange entry. updateCell fills in the name, the price, a progress bar of the owned
 * amount against the price and the item's icon, enabling the button only when enough is owned. The
 * button opens a confirmation, and confirming logs the operation and sends a compound request for
 * the item.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class RechargeCardCell : MonoBehaviour {
	private UILabel _requireNumLabel;
	private UISlider _slider;
	private UIButton _btnAccept;
	private UILabel _sliderValueLabel;
	private UILabel _itemNameLabel;
	private string _itemName;
	private int _itemid;
	private int _ownedNum;
	private CompoundData _comp = new CompoundData();
	void Awake () {
		_requireNumLabel = transform.Find("RequireNumLabel").GetComponent<UILabel>();
		_slider = transform.Find("Slider").GetComponent<UISlider>();
		_btnAccept = transform.Find("BtnAccept").GetComponent<UIButton>();
		_sliderValueLabel = transform.Find("Slider/ValueLabel").GetComponent<UILabel>();
		_itemNameLabel = transform.Find("ItemNameLabel").GetComponent<UILabel>();
		UIEventListener.Get(_btnAccept.gameObject).onClick = delegate (GameObject go){
			clkAccept();
		};
	}

	void Start () {
	}

	/// <summary>
	/// Returns an empty string when the item is not found.
	/// </summary>
	string getItemSpriteName(int itemID){
		string resID=string.Empty;
		ItemData item = Singleton<DataManager>.instance.getItem((uint)itemID);
		if(item!=null){
			resID = item.resID;
		}
		return resID;
	}

	public void updateCell(CompoundData comp, int ownedNum){
		_comp = comp;
		_ownedNum = ownedNum;
		_itemid = comp.itemID;
		_requireNumLabel.text = comp.price.ToString();
		_sliderValueLabel.text = ownedNum.ToString() + "/" + comp.price.ToString();
		_itemNameLabel.text = comp.name;
		_itemName = comp.name;
		string spriteName = getItemSpriteName(comp.itemID);
		UISprite iconSprite = transform.Find("RechargeCard").GetComponent<UISprite>();
		UITexture iconTexture = transform.Find("RechargeCard").GetComponent<UITexture>();
		// A resource id starting with "http" is treated as a remote image, shown through the
		// texture and looked up in the asset cache by file name. Any other id names a sprite.
		if(spriteName.StartsWith("http")){
			iconSprite.enabled = false;
			iconTexture.enabled = true;
			string itemName = Path.GetFileName(spriteName);
			Texture2D t2d = Singleton<AssetManager>.instance.getTexture(itemName);
			if(t2d != null){
				iconTexture.mainTexture = t2d;
			}else{
				// After the download, downIcon calls updateCell again with the stored comp and
				// ownedNum, which repeats the cache lookup.
				StartCoroutine(downIcon(spriteName));
			}
		}else{
			iconSprite.enabled = true;
			iconTexture.enabled = false;
			iconSprite.spriteName = spriteName;
		}

		// Example: 30 owned against a price of 50 gives 0.6 and a disabled button. Owning 50 or
		// more enables it.
		_slider.value = (float)ownedNum/(float)comp.price;
		if(ownedNum >= comp.price){
			buttonEnabled(true);
		}else{
			buttonEnabled(false);
		}
	}

	void confirmAccept(){
		string op = "D006";
		// Example: item 7 with price 50 gives "&withdraw=7&sum=50".
		string param = "&withdraw=" + _itemid + "&sum=" + _comp.price;
		UserOperator.sendOparation(op, param);
		Singleton<ActivityManager>.instance.BillCompoundReq((uint)_itemid);
	}

	void buttonEnabled(bool isEnable){
		_btnAccept.GetComponent<Collider>().enabled = isEnable;
		_btnAccept.UpdateColor(isEnable);
	}

	void clkAccept(){
		// confirmAccept runs only through the message window's callback.
		NotifyWindow.instance.showMessage(LanguageMgr.getValue(130080) + _itemName + LanguageMgr.getValue(130081), 2, confirmAccept);
	}

	private IEnumerator downIcon(string url){
		yield return StartCoroutine(Singleton<AssetManager>.instance.downloadTexture(url));
		updateCell(_comp, _ownedNum);
	}
}
