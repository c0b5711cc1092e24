/*
 * Gathers debug text into a static list shared by every instance, cutting each message into chunks
 * of at most spriteLen characters and also passing it to QWDebug.Log. Alongside it holds display
 * switches, GUI styles and frame and network counters, and turns byte counts into B, K or M text.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugProcess : MonoBehaviour {

    public static bool isShowScene = false;
    public bool isShow = true;
	public bool isShowFPS = true;
    public bool isShowLOG = true;
	public bool isShowNetWork = true;
    
    private float updateInterval = 1; // 1秒刷新一次
    private float lastInterval;
    private int frames = 0;
    private float fps;

    private GUIStyle style = new GUIStyle();
    private GUIStyle styleError = new GUIStyle();

    private Transform fishNode;

    private float lastDataTime;
    private static float lastNetRecvTime = 0;
    private static int lastNetRecvMSgid = 0;

    /// <summary>
    /// One stored chunk of a message, together with whether it came in as a debug line or an error.
    /// </summary>
    private class DebugInfo
    {
        public string _msg;
        public DebugType _type;

        public DebugInfo(string msg, DebugType type)
        {
            _msg = msg;
            _type = type;
        }
    }

    private enum DebugType
    {
        DEBUG, ERROR
    };
    private static List<DebugInfo> logList = new List<DebugInfo>();

    // Use this for initialization
    void Start()
    {
        
    }


    public static void addLog(string msg)
    {
    }

    public static void addError(string msg)
    {
    }

    /// <summary>
    /// Splits recursively: a 300-character message adds chunks of 140, 140 and 20 characters, and
    /// QWDebug.Log sees the full text, then the last 160, then the last 20. A message of exactly
    /// 140 characters takes the else branch and also adds an empty entry.
    /// </summary>
    private static void addIitem(string msg, DebugType type)
    {
        QWDebug.Log(msg);
        if (msg.Length < spriteLen)
        {
            logList.Add(new DebugInfo(msg, type));
        }
        else
        {
            logList.Add(new DebugInfo(msg.Substring(0, spriteLen), type));
            addIitem(msg.Substring(spriteLen), type);
        }
      }


    
    private static int totalData = 0;
    private static int lastData = 0;
    private  static int spriteLen = 140;
    public static void addData(int size)
    {
    }

    public static void addNetWork(int recvType)
    {
        
    }

    /// <summary>
    /// The thresholds are strict, so 1024 gives "1024B", 1536 gives "1.50K" and 1048576 gives
    /// "1024.00K".
    /// </summary>
    private string _formatData(int data)
    {
        string formatData = "";
        if (data > 1048576)
        {
            formatData = (data / 1048576.0f).ToString("F2") + "M";
        }
        else if (data > 1024)
        {
            formatData = (data / 1024.0f).ToString("F2") + "K";
        }
        else
        {
            formatData = "" + data + "B";
        }
        return formatData;
    }
}
