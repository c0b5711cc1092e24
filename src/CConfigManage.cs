/*
 * Gives static access to the client configuration, which the singleton's CSystemConfig reads once
 * in init. String lookups go straight to it. getInt falls back to defaultValue when a key is
 * missing or empty. getSource reads SOURCE, or SIMULATOR_SOURCE when simulator is true, and
 * returns SOURCE_GP when that key yields no value.
 */
using UnityEngine;

public class CConfigManage : Singleton<CConfigManage>
{
    private static CSystemConfig s_config
    {
        get
        {
            return Singleton<CConfigManage>.instance._config;
        }
    }

    private CSystemConfig _config = new CSystemConfig();

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void init()
    {
        _config.readConfig();
    }

    /// <summary>
    /// 读取配置结果
    /// </summary>
    public static string getString(string key, string defaultValue = "")
    {
        return s_config.getString(key, defaultValue);
    }

    public static int getInt(string key, int defaultValue = 0)
    {
        int result = 0;
        // CSystemConfig.getInt returns false and leaves result untouched on a missing or empty
        // value, so the default is applied by the else branch below.
        bool bResult = s_config.getInt(key, ref result, defaultValue);
        if (bResult)
        {
            return result;
        }
        else
        {
            return defaultValue;
        }
    }

    public static int getSource(bool simulator = false)
    {
        int nResult = 0;
        if (!simulator)
        {
            if (s_config.getInt("SOURCE", ref nResult))
            {
                return nResult;
            }
        }
        else
        {
            if (s_config.getInt("SIMULATOR_SOURCE", ref nResult))
            {
                return nResult;
            }
        }

        return (int)SOURCES.SOURCE_GP;
    }

}
