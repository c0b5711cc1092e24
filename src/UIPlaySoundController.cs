using UnityEngine;

/// <summary>
/// Plays the clips named on a fish, bullet or wave prefab through SoundProcess. An empty name
/// plays nothing.
/// </summary>
public class UIPlaySoundController : MonoBehaviour
{
    public string sound = string.Empty;
    public string soundBefore = string.Empty;
    public string soundAfter = string.Empty;

    public void Play()
    {
        Singleton<SoundProcess>.instance.PlaySound(sound, false);
    }

    public void PlayBefore()
    {
        Singleton<SoundProcess>.instance.PlaySound(soundBefore, false);
    }

    public void PlayAfter()
    {
        Singleton<SoundProcess>.instance.PlaySound(soundAfter, false);
    }
}
