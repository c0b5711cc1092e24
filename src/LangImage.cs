/*
 * Runs a Lua script for a localized image. On each language change it passes the image, bundle
 * name, asset key and native-size flag to the script's LangChange function.
 */
using UnityEngine;
using UnityEngine.UI;
using ScScripts.Common;
using ScScripts.UI;
using ScComponent;
using SLua;

[CustomLuaClass]
public class LangImage : SC_LuaBehaviour {

	public Image image;							//图像
	public string bundleName;					//资源包名
	public string assetKey;						//资源key

	public bool isSetNativeSize = true;			//是否设置图片大小

    public string lua = "com/util/LangImage.lua";           //多语言脚本放置位置
    

    void Start () 
	{
		
        // Falls back to an Image on the same object when none is assigned.
        if (image == null)
            image = gameObject.GetComponent<Image>();
       
        //在初始化时调用脚本
        DoFile(lua);
		
	}

    //多语言切换时调用
    protected override void LangChange() {
        //在切换语言时通知脚本
        this.CallMethod("LangChange", new object[] { image, bundleName, assetKey, isSetNativeSize });
    }
}
