/*
 * Picks server addresses from the client configuration, with a persisted line index that selects
 * suffixed keys. getServerKey turns "KEY" into "KEY_n" for any line n other than 0. The game,
 * update and recharge getters switch to the next line once when the current key is empty, and that
 * switch is saved to PlayerPrefs. For recharge, initRechargeServer strips the configured URL to
 * its host and resolves it through DNS. getRechargeServer then rebuilds the URL around that host,
 * or around the resolved IPv4 address, keeping the configured port.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSeverConfig : Singleton<CSeverConfig>
{
    /// <summary>
    /// Loaded from PlayerPrefs in init and written back whenever changeServer runs, so the chosen
    /// line survives restarts.
    /// </summary>
    private int curServerIndex;

    private int MAX_DNS_COUNT = 2;

    private string KEY_SERVER_INDEX = "serverIndex";

    private string _recharge_server = string.Empty;

    /// <summary>
    /// 获取服务器的端口号
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static int getServerPort(string key, int[] defaultList)
    {
        // The caller's list is used whenever the config key is absent or yields no parsable port.
        int[] portList = defaultList;
        string csvPorts = CConfigManage.getString(key, string.Empty);

        if (!string.IsNullOrEmpty(csvPorts))
        {
            List<int> cachePorts = new List<int>();
            //解析
            string[] ports = csvPorts.Split(',');
            for (int i = 0, iMax = ports.Length; i < iMax; i++)
            {
                int nPort = 0;

                bool bResult = Int32.TryParse(ports[i], out nPort);
                if (bResult)
                {
                    cachePorts.Add(nPort);
                }
            }

            if (cachePorts.Count > 0)
            {
                portList = cachePorts.ToArray();
            }
        }

        //Random
        if (portList != null)
        {
            int randomValue = UnityEngine.Random.Range(0, portList.Length);
            return portList[randomValue];
        }


        return 0;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void init()
    {
        readServerConfig();
    }

    /// <summary>
    /// 读取服务器相关配置, 并计算当前配置的serverKey
    /// </summary>
    private void readServerConfig()
    {
        curServerIndex = PlayerPrefs.GetInt(KEY_SERVER_INDEX, 0);
    }

    /// <summary>
    /// 根据Index获取不同的serverKey
    /// </summary>
    private string getServerKey(string key)
    {
        if (curServerIndex == 0)
        {
            //默认线路
            return key;
        }

        return string.Format("{0}_{1}", key, curServerIndex);
    }

    public void changeServer()
    {
        // With MAX_DNS_COUNT of 2 the index toggles: 0 → 1 → 0.
        curServerIndex = (curServerIndex + 1) % MAX_DNS_COUNT;

        PlayerPrefs.SetInt(KEY_SERVER_INDEX, curServerIndex);
    }

    /// <summary>
    /// 获取游戏域名
    /// </summary>
    public string getGameServer()
    {
        string strGameServer = CConfigManage.getString(getServerKey("GAME_SERVER"), string.Empty);
        // Only one retry happens. If both lines are empty, the empty string is returned, and the
        // line has still been switched and saved.
        if (string.IsNullOrEmpty(strGameServer))
        {
            changeServer();
            strGameServer = CConfigManage.getString(getServerKey("GAME_SERVER"), string.Empty);
        }

        return strGameServer;
    }

    // 获取更新域名
    public string getUpdateServer()
    {
        string strUpdateServer = CConfigManage.getString(getServerKey("UPDATE_SERVER"), string.Empty);
        if (string.IsNullOrEmpty(strUpdateServer))
        {
            changeServer();
            strUpdateServer = CConfigManage.getString(getServerKey("UPDATE_SERVER"), string.Empty);
        }

        return strUpdateServer;
    }

    /// <summary>
    /// 获取充值域名
    /// </summary>
    /// <returns></returns>
    public string getRechargeServer()
    {
        // Until readRechargeServer has stored a host, the configured value is returned unchanged.
        // Otherwise the URL is rebuilt around the stored host, on the configured port.
        if (string.IsNullOrEmpty (_recharge_server))
        {
            return CConfigManage.getString(getServerKey("RECHARGE_SERVER"), string.Empty);
        }
        else
        {
            return string.Format("http://{0}:{1}", _recharge_server, new System.Uri(CConfigManage.getString(getServerKey("RECHARGE_SERVER"), string.Empty)).Port);
        }
    }

    private void readRechargeServer()
    {
        _recharge_server = CConfigManage.getString(getServerKey("RECHARGE_SERVER"), string.Empty);
        if (string.IsNullOrEmpty(_recharge_server))
        {
            changeServer();
			_recharge_server = CConfigManage.getString(getServerKey("RECHARGE_SERVER"), string.Empty);
        }

        _recharge_server = _recharge_server.Replace("http://", string.Empty);
        _recharge_server = _recharge_server.Split(':')[0];
    }

    public void initRechargeServer()
    {
		readRechargeServer ();

        NetWork.servInfo serv = new NetWork.servInfo();

        if(string.IsNullOrEmpty(_recharge_server))
        {
            return;
        }

        serv.strServer = _recharge_server;

        // The lookup is given a 2-second limit. onResult replaces the host only when it receives
        // an IPv4 address.
        NetWork.CDns2IP.getIpByDns(serv, onResult, 2f);
    }

    private void onResult(NetWork.servInfo serv)
    {
        if (serv.ipFamily == NetWork.IP_FAMILY.IP_V4 &&  serv.isIp )
        {
            _recharge_server = serv.strIp;
        }
    }
    
}
