/*
 * Scene singleton that plays one-shot effects through a pool of AudioSource components on its own
 * GameObject. Awake collects the sources already attached; PlaySound reuses the first one not
 * playing and adds a new source to the pool when all are busy, so the pool only grows. The on/off
 * state is read from SoundManager on enable and in refresh, and each play method returns early
 * while it is off.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundSys : MonoBehaviour
{

    private static AudioListener mListener;

    [Header("撞上障碍物")]
    public AudioClip dieClip;


    [Header("开箱")]
    public AudioClip openBoxClip;
    [Header("声调音组")]
    public List<AudioClip> tones;


    Dictionary<SoundType, AudioSource> dic;
    public static SoundSys Instance;
    private List<AudioSource> listAudioSource;

    private bool isOpenState = true;

    private void Awake()
    {
        Instance = this;
        InitData();
    }

    private void OnEnable()
    {
        refresh();
    }

    public void refresh()
    {
        // Cached so each play call checks a bool rather than asking SoundManager; a change made
        // elsewhere takes effect only after refresh or a re-enable.
        isOpenState = SoundManager.Instance.GetCurVoiceState();
    }



    /// <summary>
    /// 根据类型 播放音效
    /// </summary>
    /// <param name="type"></param>
    /// <param name="volume"></param>
    /// <param name="pitch"></param>
    public void PlaySoundByType(SoundType type, float volume = 1f, float pitch = 1f)
    {
        if (isOpenState == false)
        {
            return;
        }
        AudioClip clip = null;
        switch (type)
        {
            case SoundType.die:
                clip = dieClip;
                break;
            case SoundType.openBox:
                clip = openBoxClip;
                break;
            default:
                clip = null;
                break;
        }
        PlaySound(clip, volume, pitch);
    }

    public void PlaySoundTone(int index, float volume = 1f, float pitch = 1f)
    {
        if (isOpenState == false)
        {
            return;
        }
        AudioClip clip = null;
        // Indices past the end clamp to the last tone: with 5 tones, index 7 plays tones[4].
        if (index >= tones.Count - 1)
        {
            index = tones.Count - 1;
        }
        clip = tones[index];
        PlaySound(clip, volume, pitch);
    }

    /// <summary>
    /// 数据初始化 
    /// </summary>
    void InitData()
    {
        if (listAudioSource == null)
        {
            listAudioSource = new List<AudioSource>();
        }
        AudioSource[] audios = this.gameObject.GetComponents<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            listAudioSource.Add(audios[i]);
        }

    }

    /// <summary>
    /// 播放声音  /
    /// 如果有可以使用的播放器先使用缓存的进行播放，如果没有就临时创建一个
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="value"></param>
    /// <param name="pitch"></param>
    public void PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f)
    {

        if (isOpenState == false)
        {
            return;
        }

        bool isPlay = false;
        for (int i = 0; i < listAudioSource.Count; i++)
        {
            if (!listAudioSource[i].isPlaying)
            {
                isPlay = true;
                listAudioSource[i].PlayOneShot(clip);
                listAudioSource[i].pitch = pitch;
                listAudioSource[i].volume = volume;
                break;
            }
        }
        // All sources busy: a new AudioSource is added and kept in the pool for later sounds.
        if (!isPlay)
        {
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            listAudioSource.Add(source);
            source.PlayOneShot(clip);
            source.pitch = pitch;
            source.volume = volume;
        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
        }
    }

}
