/*
 * Loads a Lua script on start and, on Android only, runs that script's QuitGame function whenever
 * the Escape (back) key is pressed.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public class AndroidQuit : SC_LuaBehaviour
{
    public string lua = "happi/view/ui/AndroidQuit.lua";

    void Start ()
    {
        DoFile(lua);
    }
	
	// Update is called once per frame
	protected void Update ()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CallMethod("QuitGame");
            }
        }
    }
}
