/*
 * Holds the background music and sound effect on/off flags in static fields. InitData loads them
 * from PlayerPrefs, and the effect flag is saved each time it is toggled. Because the flags are
 * static, every instance sees the same values.
 */
using UnityEngine;

public class SoundManager
{
    private readonly string Key_BGMusicStatus = "Key_BGMusicStatus";
    private readonly string Key_SoundEffectStatus = "Key_SoundEffectStatus";

    private static SoundManager _instance;
    /// <summary>
    /// Both flags start on and stay on until InitData reads a stored 0.
    /// </summary>
    private static bool isBgMusicOpen = true;
    private static bool isSoundEffectOpen = true;

    public SoundManager() { }

    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SoundManager();
            }
            return _instance;
        }
    }

    public bool GetBgMusicStatus
    {
        get
        {
            return isBgMusicOpen;
        }
    }

    public bool GetSoundEffectStatus
    {
        get
        {
            return isSoundEffectOpen;
        }
    }

    public void InitData()
    {
        // A missing key defaults to 1, so sound is on for a new player; any nonzero stored value
        // also counts as on.
        int bgstatus = PlayerPrefs.GetInt(Key_BGMusicStatus, 1);
        int soundstatus = PlayerPrefs.GetInt(Key_SoundEffectStatus, 1);
        if (bgstatus == 0)
        {
            isBgMusicOpen = false;
        }
        else
        {
            isBgMusicOpen = true;
        }

        if (soundstatus == 0)
        {
            isSoundEffectOpen = false;
        }
        else
        {
            isSoundEffectOpen = true;
        }
    }

    /// <summary>
    /// 设置音效状态
    /// </summary>
    public void SetSoundEffectStatus()
    {
        // Each call flips the flag and stores 1 for on or 0 for off.
        isSoundEffectOpen = !isSoundEffectOpen;
        int status = 1;
        if (isSoundEffectOpen)
        {
            status = 1;
        }
        else
        {
            status = 0;
        }
        PlayerPrefs.SetInt(Key_SoundEffectStatus, status);
    }
    /// <summary>
    /// 是否加载音效
    /// </summary>
    /// <returns></returns>
    public bool GetCurVoiceState()
    {
        if (isSoundEffectOpen)
        {
            return true;
        }
        return false;
    }
}
