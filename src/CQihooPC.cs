/*
 * Singleton that, on init, logs each command-line argument with its index and then reads an
 * executable path from an App Paths key under the current user registry hive; onExit and onShop
 * both start that stored path as a process.
 */
using UnityEngine;
using Debugger;

public class CQihooPC : Singleton<CQihooPC>
{
	private string _str360Game = string.Empty;
	protected override void init()
	{
		string[] args = System.Environment.GetCommandLineArgs();
		for (int i = 0; i < args.Length; ++i)
		{
			DebugProcess.addLog(string.Format("command param {0}:{1}", i, args[i]));
		}
		read360Path();
	}

	/// <summary>
	/// 读取360路径
	/// </summary>
	/// <returns></returns>
	private bool read360Path()
	{
		_str360Game = WinRegisteTools.readString(WinRegisteTools.REGISTRY_TYPE.CurrentUser, "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\360Game.exe");
		return true;
	}

	public void onExit()
	{
		execCmd(_str360Game);
	}

    /// <summary>
    /// IOS不支持平台商城购买
    /// </summary>
	public void onShop()
	{
		execCmd(_str360Game);
	}
	/// <summary>
	/// 执行命令
	/// </summary>
	/// <param name="strCmd"></param>
	private void execCmd(string strCmd)
	{
		// A null or empty path skips Process.Start, so both entry points do nothing when the
		// registry read gave no path.
		if (string.IsNullOrEmpty(strCmd))
		{
			return;
		}
		System.Diagnostics.Process.Start(strCmd);
	}
}
