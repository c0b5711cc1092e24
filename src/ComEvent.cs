/*
 * Defines event names as public string constants, exposed to Lua through the CustomLuaClass
 * attribute so Lua and C# code share the same names. Each value is the prefix "ComEvent::"
 * followed by the constant's own name, so no two constants share a value.
 */
using SLua;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;
using ScComponent;

[CustomLuaClass]
public class ComEvent
{
    /// <summary>
    /// Holds the common prefix only. The other constants repeat it literally instead of building on
    /// BASE, so editing BASE changes none of them.
    /// </summary>
    public const string BASE = "ComEvent::";

	/// <summary>
	/// Events are compared by exact string value, so senders and listeners must use these
	/// spellings, including RECIVE and DISCONNET, exactly as written.
	/// </summary>
	public const string TASK_SOCKET_RECIVE_MESSAGE = "ComEvent::TASK_SOCKET_RECIVE_MESSAGE";
	public const string TASK_SOCKET_SEND_MESSAGE = "ComEvent::TASK_SOCKET_SEND_MESSAGE";
	public const string TASK_SOCKET_SEVER_DISCONNET = "ComEvent::TASK_SOCKET_SEVER_DISCONNET";
	public const string TASK_SOCKET_DISCONNET = "ComEvent::TASK_SOCKET_DISCONNET";
	public const string TASK_SOCKET_CONNECT_SUCCESS = "ComEvent::TASK_SOCKET_CONNECT_SUCCESS";

    /// <summary>
    /// The GAME_SOCKET names parallel the TASK_SOCKET ones above but carry different text, so they
    /// are separate keys and cannot be used in place of each other.
    /// </summary>
    public const string GAME_SOCKET_CONNET = "ComEvent::GAME_SOCKET_CONNET";
    public const string GAME_SOCKET_SEND_MESSAGE = "ComEvent::GAME_SOCKET_SEND_MESSAGE";
    public const string GAME_SOCKET_RECIVE_MESSAGE = "ComEvent::GAME_SOCKET_RECIVE_MESSAGE";
    public const string GAME_SOCKET_DISCONNET = "ComEvent::GAME_SOCKET_DISCONNET";
    public const string GAME_SOCKET_CONNECT_FAILED = "ComEvent::GAME_SOCKET_CONNECT_FAILED";
    public const string GAME_ENTER_TEXAS = "ComEvent::GAME_ENTER_TEXAS";
    public const string GAME_SOCKET_SEND_CONN = "ComEvent::GAME_SOCKET_SEND_CONN";
    public const string GAME_SOCKET_CONNECT_SUCCESS = "ComEvent::GAME_SOCKET_CONNECT_SUCCESS";

    public const string GAME_SOCKET_SEVER_DISCONNET = "ComEvent::GAME_SOCKET_SEVER_DISCONNET";

    /// <summary>
    /// These constants follow the same prefix-plus-name pattern. Being const, their values are
    /// compiled into each C# caller, so changing one requires rebuilding the code that uses it.
    /// </summary>
    public const string MUSIC_VOLUME_CHANGE = "ComEvent::MUSIC_VOLUME_CHANGE";
	public const string SOUND_VOLUME_CHANGE = "ComEvent::SOUND_VOLUME_CHANGE";

	public const string GET_TEXAS_GAME_UPDATE_NUM = "ComEvent::GET_TEXAS_GAME_UPDATE_NUM";
	public const string RECIVE_TEXAS_GAME_UPDATE_NUM = "ComEvent::RECIVE_TEXAS_GAME_UPDATE_NUM";
	public const string START_UPDATE_TEXAS_GAME = "ComEvent::START_UPDATE_TEXAS_GAME";
	public const string UPDATE_TEXAS_GAME_UPDATE_PROGRESS = "ComEvent::UPDATE_TEXAS_GAME_UPDATE_PROGRESS";
	public const string UPDATE_TEXAS_GAME_UPDATE_TOTAL_PROGRESS = "ComEvent::UPDATE_TEXAS_GAME_UPDATE_TOTAL_PROGRESS";
	public const string UNINSTALL_TEXAS = "ComEvent::UNINSTALL_TEXAS";

    public const string RETURN_HALL = "ComEvent::RETURN_HALL";
	public const string ENTER_BACK_STAGE = "ComEvent::ENTER_BACK_STAGE";

    public const string GAME_SOCKET_RE_CONNECT_FAILD = "ComEvent::GAME_SOCKET_RE_CONNECT_FAILD";
    public const string GAME_SOCKET_BREAK = "ComEvent::GAME_SOCKET_BREAK";


    public const string RETURN_HALL_FROM_FISH = "ComEvent::RETURN_HALL_FROM_FISH";
    public const string RETURN_HALL_FROM_FISH_AND_OFFLINE = "ComEvent::RETURN_HALL_FROM_FISH_AND_OFFLINE";
	public const string RETURN_HALL_FROM_FISH_AND_OPEN_PAY = "ComEvent::RETURN_HALL_FROM_FISH_AND_OPEN_PAY";
	public const string EXCHANGE_FISH_FAILED = "ComEvent::EXCHANGE_FISH_FAILED";
}
