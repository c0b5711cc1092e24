/*
 * Switches the main-hall bubble effects on or off together: playBubble activates every object in
 * particleList, and stopBubble deactivates every one. HallWindow.switchWin calls both through the
 * static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour
{
    //主界面泡泡
    public static ParticleManager instance;
    //泡泡列表
   public List<GameObject> particleList = new List<GameObject>();
  
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 开启泡泡
    /// </summary>
    public void playBubble()
    {
        foreach(GameObject obj in particleList) {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// 关闭泡泡
    /// </summary>
    public void stopBubble()
    {
        foreach (GameObject obj in particleList)
        {
            obj.SetActive(false);
        }
    }
}
