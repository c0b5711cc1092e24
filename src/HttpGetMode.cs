/*
 * Builds a GET URL from a server and base path, then appends query parameters collected by name.
 * Each getUrl call flushes the pending parameters into the same builder and logs the result.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using Debugger;
/// <summary>
/// HttpGet请求
/// </summary>
public class HttpGetMode
{
	private int _count = 0;
	private StringBuilder _httpUrl = new StringBuilder();
	private Dictionary<string, object> _paramList = new Dictionary<string, object>();
	public HttpGetMode(string server, string baseUrl)
	{
		_httpUrl.Length = 0;
		_httpUrl.Append(server);
		_httpUrl.Append(baseUrl);
	}

	public int count
	{
		get { return _count; }
	}

	public void addParam(string name, object param)
	{
		if (null == _httpUrl || string.IsNullOrEmpty(name))
		{
			return;
		}
		// A repeated name replaces the earlier value.
		_paramList[name] = param;
	}

	public string getUrl()
	{
		makeUrl();
		DebugProcess.addLog(_httpUrl.ToString());
        return _httpUrl.ToString();
	}

	/// <summary>
	/// 制作Url 请求
	/// </summary>
	private void makeUrl()
	{
		foreach (KeyValuePair<string, object> kvp in _paramList)
		{
			// _count persists across calls, so parameters added after an earlier getUrl continue
			// the same URL with &.
			if (0 == _count)
			{
				_httpUrl.Append("?");
			}
			else
			{
				_httpUrl.Append("&");
			}
			_httpUrl.Append(kvp.Key);
			_httpUrl.Append("=");
			_httpUrl.Append(System.Uri.EscapeDataString(System.Convert.ToString(kvp.Value)));
			++_count;
		}
		_paramList.Clear();
	}
}
