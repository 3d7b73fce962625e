/*
 * Plays the AudioClips by index through one AudioSource per clip, added to this object when that
 * index is first used and reused after that. The static calls go through the last awoken instance,
 * so one Awake must have run before them. The sound switch is kept in PlayerPrefs and reads as on
 * until it is set.
 */
using UnityEngine;

/// <summary>
/// 声音管理：声音开关保存在本地
/// </summary>
public class AudioManager : MonoBehaviour
{
    static AudioManager mInstance;
    public AudioClip[] AudioClips;
    AudioSource[] mSources;

    void Awake()
    {
        mInstance = this;
        mSources = new AudioSource[AudioClips.Length];
    }

    /// <summary>
    /// 声音开关，没设置过时为开
    /// </summary>
    public static bool SoundSwitch
    {
        get { return PlayerPrefs.GetInt("SoundSwitch", 1) == 1; }
        set { PlayerPrefs.SetInt("SoundSwitch", value ? 1 : 0); }
    }

    public static void PlaySound(int clip, bool loop)
    {
        AudioSource source = mInstance.GetSource(clip);
        source.loop = loop;
        source.Play();
        Debug.Log("播放声音：" + clip);
    }

    public static void Stop(int clip)
    {
        mInstance.GetSource(clip).Stop();
        Debug.Log("停止声音：" + clip);
    }

    AudioSource GetSource(int clip)
    {
        if (mSources[clip] == null)
        {
            mSources[clip] = gameObject.AddComponent<AudioSource>();
            mSources[clip].clip = AudioClips[clip];
        }
        return mSources[clip];
    }
}
