/*
 * Pops up a Joy game-start notice that closes itself after showTime seconds. When no game is
 * running, its confirm button requests entering JoyManager's normal room. Inside a game whose room
 * differs from the Joy room's note, it requests leaving and sets bToJoy; in the matching room it
 * only closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Desc:乐园游戏开始提示通知
/// </summary>
public class JoyGameStartNorify : MonoBehaviour
{
    public static JoyGameStartNorify instance;
    GameObject window;

    float showTime = 8f;

    GameObject button;

    void Awake()
    {
        instance = this;
        window = transform.Find("Window").gameObject;

        button = transform.Find("Window/BtnConfirm").gameObject;
        UIEventListener.Get(button).onClick = (GameObject go) => 
        {
            onButtonClick();
        };
    }

    void Start()
    {
        EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_DISCONNECT, onDisconnect);
    }

    private void onDisconnect(int id, object parm)
    {

    }

    public void Show(bool bShow)
    {
        window.SetActive(bShow);
        // Started by name so that onButtonClick can cancel the pending auto-close; each show
        // starts a new coroutine.
        if (bShow) StartCoroutine("closeWin");
    }

    private void onButtonClick()
    {
        //如果当前处在游戏中
        if (SceneManager.instance.isInScene())
        {
            //且位于不同的乐园场次
            int roomID = DataManager.instance.getRoom((int)JoyManager.instance.roomId).note;
            if (SceneManager.instance.roomData.roomID != roomID)
            {
                leaveGame();
            }
        }
        else
        {
            SceneManager.instance.reqEnterGame(JoyManager.instance.normalRoomId);
        }
        Show(false);
        StopCoroutine("closeWin");
    }

    private void leaveGame()
    {
        SceneManager.instance.reqLeaveGame();
        SceneManager.instance.bToJoy = true;
    }

    IEnumerator closeWin()
    {
        yield return new WaitForSeconds(showTime);
        Show(false);
    }
}
