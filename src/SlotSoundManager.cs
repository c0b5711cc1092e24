/*
 * Gives Lua static calls for the slot game's sound effects. Each call passes one clip assigned in
 * the inspector to sc.musicManager.PlaySound and returns the AudioSource it gives back. Awake
 * stores the component in a static field, so every call depends on a SlotSoundManager having
 * awoken. If several exist, the last one to wake supplies the clips.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class SlotSoundManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake and never cleared here. It stays null until an instance wakes.
    /// </summary>
    private static SlotSoundManager _instance;
    public static SlotSoundManager instance
    {
        get
        {
            return _instance;
        }
    }

    public AudioClip slot_bonus;
    public AudioClip slot_free;
    public AudioClip slot_hit;
    public AudioClip slot_line;
    public AudioClip slot_scoring;
    public AudioClip slot_start_spin;
    public AudioClip slot_start;
    public AudioClip slot_stop;
    public AudioClip slot_stop_row;
    public AudioClip slot_wild;

    // Use this for initialization
    void Awake () {
        _instance = this;
    }

    public static AudioSource BONUS()
    {
        // Reads the clip from the stored instance at call time, so clips changed on that component
        // take effect on the next call.
        return sc.musicManager.PlaySound(instance.slot_bonus);
    }

    public static AudioSource FREE()
    {
        return sc.musicManager.PlaySound(instance.slot_free);
    }

    public static AudioSource HIT()
    {
        return sc.musicManager.PlaySound(instance.slot_hit);
    }

    public static AudioSource LINE()
    {
        return sc.musicManager.PlaySound(instance.slot_line);
    }

    public static AudioSource SCORE()
    {
        return sc.musicManager.PlaySound(instance.slot_scoring);
    }

    public static AudioSource START_SPIN()
    {
        return sc.musicManager.PlaySound(instance.slot_start_spin);
    }

    public static AudioSource START()
    {
        return sc.musicManager.PlaySound(instance.slot_start);
    }

    public static AudioSource STOP()
    {
        return sc.musicManager.PlaySound(instance.slot_stop);
    }

    public static AudioSource STOP_ROW()
    {
        return sc.musicManager.PlaySound(instance.slot_stop_row);
    }

    public static AudioSource WILD()
    {
        return sc.musicManager.PlaySound(instance.slot_wild);
    }
}
