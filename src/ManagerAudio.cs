/*
 * Plays looping background music and rate-limited sound effects. Awake keeps one instance and
 * destroys the game object of any duplicate. Start builds a static name-to-clip table from
 * audioList, so the static PlayAudio depends on Start having run. The name must also match a clip
 * exactly, since an unknown name throws at the dictionary lookup. Music follows the MusicSet
 * preference, which is polled every frame, and effects are skipped when SoundSet is 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ManagerAudio : MonoBehaviour
{
    private static ManagerAudio instance;
    public static ManagerAudio Instance
    {
        get
        {
            return instance;
        }
    }

    //音效速率
    private static float _deltaTime = 0.2f;
    //音效音量
    private static float sfxVolume = 0.75f;

    public List<AudioClip> audioList;

    private static Dictionary<string, AudioInfo> _audioInfoDict;

    private string m_CurMusicName = string.Empty;
    public AudioSource m_AudioMgr;
    private AudioClip m_PlayClip;

    private int playState = 0;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
            instance = this;
    }

    void Start()
    {
        _audioInfoDict = new Dictionary<string, AudioInfo>();

        audioList.ApplyAllItem(item =>
        {
            // Dictionary.Add throws if two clips share a name.
            _audioInfoDict.Add(item.name, new AudioInfo(item, _deltaTime));
        });

        // AudioListener.volume scales all audio, music included.
        AudioListener.volume = sfxVolume;
        playState = PlayerPrefs.GetInt("MusicSet", 1);

    }
    public void PlayBG(string fileName)
    {
        // Asking for the track already set does nothing. With music off, the clip is still loaded
        // and remembered, and Update starts it when the setting turns on.
        if (!fileName.Equals(m_CurMusicName))
        {
            m_PlayClip = Resources.Load("Audio/" + fileName) as AudioClip;
            m_AudioMgr.clip = m_PlayClip;
            m_AudioMgr.loop = true;
            if (playState > 0)
                m_AudioMgr.Play();
            m_CurMusicName = fileName;
        }
    }
    public void StopBG()
    {
        m_AudioMgr.Stop();
        m_CurMusicName = string.Empty;
    }


    public static void PlayAudio(string name)
    {
        if (PlayerPrefs.GetInt("SoundSet", 1) == 0)
            return;

        //支持部分语音动态调用
        if (name.Contains("%"))
        {
            // The % and everything after it are removed, then the two-digit number 01 is inserted,
            // so "hit_%" becomes "hit_01".
            int l_index = name.IndexOf('%');
            int l_num = 1;

            name = name.Remove(l_index);
            name = name.Insert(l_index, l_num.ToString("d2"));
        }

        _audioInfoDict[name].Play();
    }



    void Update()
    {
        if (PlayerPrefs.GetInt("MusicSet", 1) != playState)
        {
            playState = PlayerPrefs.GetInt("MusicSet", 1);
            if (playState > 0)
                m_AudioMgr.Play();
            else
                m_AudioMgr.Stop();
        }
    }
}

internal class AudioInfo
{
    private AudioClip _audioClip;
    private float _lastPlayTime;
    //播放的间隔
    private float _deltaTime;

    public AudioInfo(AudioClip audioClip, float deltaTime)
    {
        _audioClip = audioClip;
        _lastPlayTime = 0f;
        _deltaTime = deltaTime;
    }

    public void Play()
    {
        // Repeats of the same clip within 0.2 seconds are dropped. After a play at 10.0, a request
        // at 10.1 is ignored and one at 10.3 plays.
        if (Time.time - _lastPlayTime >= _deltaTime)
        {
            NGUITools.PlaySound(_audioClip);
            _lastPlayTime = Time.time;
        }
    }
}
