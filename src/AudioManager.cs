/*
 * Keeps one persistent audio manager: Awake registers the first instance, keeps it across scene
 * loads and destroys any later duplicate object. PlayAudio finds a clip by string ID in _AudioList
 * and plays it on an indexed AudioSetting. LocalPlayAudio takes a clip directly but limits each
 * source to one start per _NextPlayInterval, and does nothing in the first 0.1 s after Start
 * unless PlayAudio has already run. Every frame, Update mutes or unmutes sources 25 to 36
 * depending on whether UIManager reports the Playing state.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    // 定義一個靜態變數儲存 AudioManager 物件
    private static AudioManager singleton;

    // 建立一個屬性返回 singleton
    public static AudioManager Singleton
    {
        get
        {
            if (singleton == null)
                singleton = new AudioManager();
            return singleton;
        }
    }

    [System.Serializable]
    public class AudioInfo
    {
        public string _AudioID;
        public AudioClip _AudioClip;
    }

    /// <summary>
    /// _NextChipPlayTime is the earliest Time.time at which LocalPlayAudio may start another clip
    /// on this source.
    /// </summary>
    [System.Serializable]
    public class AudioSetting
    {
        public AudioSource _AudioSource;
        public float _NextChipPlayTime;
        public float _NextPlayInterval = 0.1f;
        public bool _IsRandomPitch;
    }

    public AudioSource BGMAudioSource;
    public bool IsBGMAudioOn;
    private float nextTriggerTime;
    public List<AudioInfo> _AudioList;
    public List<AudioSetting> _AudioSourceList;

    /// <summary>
    /// Set once 0.1 s have passed since Start, or at once by any PlayAudio call, and never cleared
    /// afterwards.
    /// </summary>
    private bool IsStartToPlay = false;
    private float StartTime;

    /// <summary>
    /// Starts false, so the first Playing frame unmutes the sources; after that it records which
    /// way they were last switched.
    /// </summary>
    private bool unmuted_switch;

    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
            DontDestroyOnLoad(this);
            this.name = "AudioManager";
        }
        else if (this != singleton)
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        StartTime = Time.time;
    }

    void Update()
    {
        NotPlaying_Mute();
    }

    /// <summary>
    /// 沒在遊戲中音效靜音
    /// </summary>
    public void NotPlaying_Mute()
    {
        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Playing)//中
        {
            // unmuted_switch makes each loop run once per state change instead of every frame.
            if (!unmuted_switch)
            {
                // Indices 25 through 36 (twelve sources) are muted outside play, so
                // _AudioSourceList needs at least 37 entries.
                for (int i = 25; i < 37; i++)
                {
                    _AudioSourceList[i]._AudioSource.mute = false;
                }
                unmuted_switch = true;
            }
        }
        else
        {
            if (unmuted_switch)
            {
                for (int i = 25; i < 37; i++)
                {
                    _AudioSourceList[i]._AudioSource.mute = true;
                }
                unmuted_switch = false;
            }
        }
    }

    public void LocalPlayAudio(AudioClip audioName, int audioSourceInt)
    {
        // Example: with StartTime 2.0, a call at 2.05 plays nothing unless PlayAudio already set
        // the flag; a call at 2.11 sets it.
        if (Time.time > StartTime + 0.1)
            IsStartToPlay = true;
        // Pitch changes here even when the rate check below then plays nothing.
        if (_AudioSourceList[audioSourceInt]._IsRandomPitch)
        {
            _AudioSourceList[audioSourceInt]._AudioSource.pitch = Random.Range(0.8f, 1.2f);
        }

        // Example: with an interval of 0.1 and a start at 5.00, a call at 5.05 is dropped, not
        // queued; calls after 5.10 play.
        if (_AudioSourceList[audioSourceInt]._NextChipPlayTime < Time.time && IsStartToPlay)
        {
            _AudioSourceList[audioSourceInt]._AudioSource.clip = audioName;
            _AudioSourceList[audioSourceInt]._AudioSource.Play();
            _AudioSourceList[audioSourceInt]._NextChipPlayTime = Time.time + _AudioSourceList[audioSourceInt]._NextPlayInterval;
        }
    }

    public void PlayAudio(string audioName, int audioSourceInt = 0)
    {
        IsStartToPlay = true;
        if (_AudioSourceList[audioSourceInt]._IsRandomPitch)
        {
            _AudioSourceList[audioSourceInt]._AudioSource.pitch = Random.Range(0.8f, 1.2f);
        }

        // The loop does not stop at a match: if several entries share the ID, each one restarts
        // the source and the last match is heard. An unknown ID plays nothing.
        for (int i = 0; i < _AudioList.Count; i++)
        {
            if (_AudioList[i]._AudioID == audioName)
            {
                _AudioSourceList[audioSourceInt]._AudioSource.clip = _AudioList[i]._AudioClip;
                _AudioSourceList[audioSourceInt]._AudioSource.Play();
            }
        }
    }
}
