/*
 * Plays named audio clips, caching each loaded clip and keeping one AudioSource per name on the
 * GameManager object. PlaySound gets the clip through GetSoundClip, then reuses or creates the
 * matching source. The stop methods, ChangeVolume and Release all walk that same table of sources.
 * The volume is read from PlayerPrefs in init and written back only by SaveVolume.
 */
using UnityEngine;
using System.Collections;

public class SoundProcess : Singleton<SoundProcess>
{
    public float m_fDefaultSoundVolume = 0.8f;
    public float m_fSoundVolume = 0.8f;
    /// <summary>
    /// Maps a file name to its loaded AudioClip; a failed load is not stored.
    /// </summary>
    Hashtable m_soundDB = new Hashtable();
    /// <summary>
    /// Maps a file name to its AudioSource, so replaying a name restarts the same source instead of
    /// adding a second, overlapping one.
    /// </summary>
    Hashtable m_playedDB = new Hashtable();
    protected override void init()
    {
        m_fSoundVolume = PlayerPrefs.GetFloat("SoundVolume", m_fDefaultSoundVolume);
    }

    public void SaveVolume()
    {
        PlayerPrefs.SetFloat("SoundVolume", m_fSoundVolume);
    }

    public void PlaySound(string filename, bool loop)
    {
        if (filename == string.Empty)
            return;
        AudioClip clip = GetSoundClip(filename);
        if (clip == null)
        {
            return;
        }

        if (m_playedDB.ContainsKey(filename))
        {
            AudioSource audioSrc = (AudioSource)m_playedDB[filename];
            // StopSound and StopAllSounds disable sources, so a reused source is turned back on
            // before it plays.
            if (!audioSrc.enabled)
                audioSrc.enabled = true;
            audioSrc.clip = clip;
            audioSrc.loop = loop;
            audioSrc.volume = m_fSoundVolume;
            audioSrc.Play();
            return;
        }
        // Sources are added here only and removed only by Release.
        AudioSource audio = GameManager.instance.gameObject.AddComponent<AudioSource>();
        audio.enabled = true;
        audio.clip = clip;
        audio.loop = loop;
        audio.volume = m_fSoundVolume;
        audio.Play();
        m_playedDB.Add(filename, audio);
    }

    public void Release()
    {
        // Earlier AudioSource components are stopped and removed from the GameManager object
        // before the tables are replaced.
        foreach (DictionaryEntry entry in m_playedDB)
        {
            AudioSource audioSrc = (AudioSource)entry.Value;
            if (audioSrc != null)
            {
                audioSrc.Stop();
                UnityEngine.Object.Destroy(audioSrc);
            }
        }
        m_soundDB = new Hashtable();
        m_playedDB = new Hashtable();
    }

    public void StopSound(string filename)
    {
        if (filename == string.Empty)
            return;
        // The Hashtable indexer returns null for a name that was never played, so stopping that
        // name does nothing.
        AudioSource audio = ((AudioSource)m_playedDB[filename]);
        if (audio != null && audio.enabled && audio.isPlaying)
        {
            audio.Stop();
            audio.enabled = false;
            return;
        }
    }

    /// <summary>
    /// Unlike StopAllSounds, this leaves the sources enabled, and it then restarts the looping
    /// track named BGM1.
    /// </summary>
    public void StopAllFightingSounds()
    {
        IDictionaryEnumerator etr = m_playedDB.GetEnumerator();
        while (etr.MoveNext())
        {
            AudioSource audio = (AudioSource)m_playedDB[etr.Key];
            if (audio.enabled && audio.isPlaying)
            {
                audio.Stop();
            }
        }
        PlaySound("BGM1", true);
    }

    public void StopAllSounds()
    {
        IDictionaryEnumerator etr = m_playedDB.GetEnumerator();
        while (etr.MoveNext())
        {
            AudioSource audio = (AudioSource)m_playedDB[etr.Key];
            if (audio.enabled && audio.isPlaying)
            {
                audio.Stop();
                audio.enabled = false;
            }
        }
    }

    public void ChangeVolume(float volume)
    {
        // The new volume applies to existing sources and to later plays, but it persists only
        // after SaveVolume is called.
        m_fSoundVolume = volume;
        IDictionaryEnumerator etr = m_playedDB.GetEnumerator();
        while (etr.MoveNext())
        {
            AudioSource audio = (AudioSource)m_playedDB[etr.Key];
            audio.volume = m_fSoundVolume;
        }
    }

    public float GetSoundVolume()
    {
        return m_fSoundVolume;
    }

    private AudioClip GetSoundClip(string filename)
    {
        AudioClip ac = null;

        if (!m_soundDB.ContainsKey(filename))
        {
            // In the scene named DynUpdate the clip loads through AssetManager; every other scene
            // loads it from Resources with the same folder prefix.
            if (Application.loadedLevelName == "DynUpdate")
            {
                ac = AssetManager.instance.getOrLoadAsset("BGM", filename, "BGM@/") as AudioClip;
            }
            else
            {
                ac = Resources.Load("BGM@/" + filename) as AudioClip;
            }

            // A missing clip is not cached, so each later request for that name tries the load
            // again.
            if (ac != null)
                m_soundDB.Add(filename, ac);
            else
            {
                return ac;
            }
        }
        else
        {
            ac = m_soundDB[filename] as AudioClip;
        }

        return ac;
    }
}
