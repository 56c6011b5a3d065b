/*
 * Persistent audio singleton with a fixed set of sound-effect AudioSources plus one music source,
 * all added to its own GameObject in Awake. Each sound effect takes the first idle source. Muting
 * is done per source rather than by stopping playback. The on and off states for effects and music
 * are saved in PlayerPrefs and applied again in Start, which runs after Awake has created the
 * sources.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// 当前音源的数目
    /// </summary>
    public int audioChannelCount = 10;

    /// <summary>
    /// 音源列表,在Awake中添加
    /// </summary>
    public List<AudioSource> audioChannels;

    /// <summary>
    /// 播放音乐的组件,直接在Awake中添加
    /// </summary>
    public AudioSource musicChannel;


    /// <summary>
    /// 获取声音开关状态
    /// </summary>
    public bool SoundOpen
    {
        get
        {
            return soundOpen;
        }
    }

    /// <summary>
    /// 获取音乐开关状态
    /// </summary>
    public bool MusicOpen
    {
        get
        {
            return musicOpen;
        }
    }


    /// <summary>
    /// 音效开关状态
    /// </summary>
    private bool soundOpen = true;

    /// <summary>
    /// 音乐开关状态
    /// </summary>
    private bool musicOpen = true;

    /// <summary>
    /// Stored values: 1 means on and 2 means muted; a key never written reads as on through the
    /// default argument.
    /// </summary>
    public static int SOUND_OPEN = 1;
    public static int SOUND_MUTE = 2;

    private void Start()
    {
        // On first launch there is no key, so the default 1 unmutes. A stored value other than 1
        // or 2 matches neither branch, which leaves the sources unmuted and the flags true.
        // Applying a state also writes the same value back.
        if (PlayerPrefs.GetInt("SoundSelvilin", SOUND_OPEN) == SOUND_OPEN)
        {
            ResumeSound();
        }
        else if (PlayerPrefs.GetInt("SoundSelvilin", SOUND_OPEN) == SOUND_MUTE)
        {
            StopSound();
        }

        if (PlayerPrefs.GetInt("MusicKey", SOUND_OPEN) == SOUND_OPEN)
        {
            ResumeMusic();
        }
        else if (PlayerPrefs.GetInt("MusicKey", SOUND_OPEN) == SOUND_MUTE)
        {
            StopMusic();
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
        audioChannels = new List<AudioSource>();
        // With the default audioChannelCount of 10, at most ten effects can sound at once;
        // changing the count after Awake has no effect.
        for (int i = 0; i < audioChannelCount; i++)
        {
            audioChannels.Add(this.gameObject.AddComponent<AudioSource>());
        }
        musicChannel = this.gameObject.AddComponent<AudioSource>();
    }


    /// <summary>
    /// 以下部分函数旨在让玩家控制音乐的播放.这些音乐直接播放`
    /// 需要在MusicChannel中播放,这个是一个固定的AudioSource.
    /// </summary>
    /// <param name="path">聆听完整的路径</param>
    /// <param name="loop">是否循环</param>
    /// <param name="vol">播放音效的声音大小</param>
    public void PlayMusic(string path, bool loop, float vol = 1)
    {
        if (musicChannel == null)
        {
            return;
        }
        // Clips load from Resources under Sound/, and a missing or non-AudioClip asset gives a
        // null clip through the as cast.
        musicChannel.clip = Resources.Load("Sound/" + path) as AudioClip;
        musicChannel.loop = loop;
        musicChannel.volume = vol;
        musicChannel.Play();


    }

    /// <summary>
    /// 停止播放音乐
    /// </summary>
    public void StopMusic()
    {
        // Muting keeps the music playing silently, so ResumeMusic makes it heard again from its
        // current point, not from the start.
        musicChannel.mute = true;
        musicOpen = false;
        PlayerPrefs.SetInt("MusicKey", SOUND_MUTE);
    }

    /// <summary>
    /// 恢复播放音乐
    /// </summary>
    public void ResumeMusic()
    {
        musicChannel.mute = false;
        musicOpen = true;
        PlayerPrefs.SetInt("MusicKey", SOUND_OPEN);
    }

    /// <summary>
    /// 播放指定的AudioClip
    /// </summary>
    /// <param name="path">聆听完整的路径</param>
    /// <param name="loop">是否循环</param>
    /// <param name="vol">播放音效的声音大小</param>
    /// <returns>被占用的音源,需要做一些特效的话可以作为参数使用</returns>
    public AudioSource PlayAudio(string path, bool loop, float vol = 1)
    {
        // If every effect source is playing, an error is logged and null is returned, so callers
        // must check the result.
        AudioSource channel = FindAudioChannel();
        if (null == channel)
        {
            Debug.LogError("null == audio source");
            return null;
        }

        // Mute state belongs to the source, so an effect started while sound is off stays silent
        // until ResumeSound.
        channel.clip = Resources.Load("Sound/" + path) as AudioClip;
        channel.loop = loop;
        channel.volume = vol;
        channel.Play();

        return channel;
    }

    /// <summary>
    /// 在已有的音源列表中查找不处于播放状态的音源
    /// </summary>
    /// <returns>找到的音源</returns>
    public AudioSource FindAudioChannel()
    {
        foreach (AudioSource channel in audioChannels)
        {
            // Returns the first idle source in list order, so sources with low indexes are reused
            // most.
            if (!channel.isPlaying)
                return channel;
        }

        return null;
    }

    /// <summary>
    /// 终止当前播放的额外的音效
    /// </summary>
    public void StopSound()
    {
        foreach (AudioSource channel in audioChannels)
        {
            channel.mute = true;
        }
     
        soundOpen = false;

        PlayerPrefs.SetInt("SoundSelvilin", SOUND_MUTE);
    }

    /// <summary>
    /// 重新开启额外音效的播放
    /// </summary>
    public void ResumeSound()
    {
        foreach (AudioSource channel in audioChannels)
        {
            channel.mute = false;
        }
        PlayerPrefs.SetInt("SoundSelvilin", SOUND_OPEN);
        soundOpen = true;
    }

    /// <summary>
    /// 以下部分函数旨在为当前播放的音效做一些特效
    /// </summary>
    public void ChangePitch()
    {
        foreach (AudioSource channel in audioChannels)
        {
            // Only sources playing at this moment get pitch 0.7; effects started later keep
            // whatever pitch their source already has.
            if (channel.isPlaying)
            {
                channel.pitch = 0.7f;
            }
        }

    }

    /// <summary>
    /// 重置当前播放的音源的播放速度
    /// </summary>
    public void ResumePitch()
    {
        foreach (AudioSource channel in audioChannels)
        {
            // The reset applies to every effect source, whether playing or not.
            channel.pitch = 1;
        }
    }

    /// <summary>
    /// 清理所有音源的声音配置
    /// </summary>
    public void ClearAllAudioClip()
    {
        foreach (AudioSource channel in audioChannels)
        {
            // Only the effect sources lose their clips; musicChannel keeps its clip.
            channel.clip = null;
        }
    }


}
