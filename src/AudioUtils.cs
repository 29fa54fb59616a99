/*
 * Plays one-shot sound effects and background music through AudioSource components found by tag:
 * "Sound" for effects and "Music" for music. The two effect methods first ask IsSoundOn, which
 * reads the saved UserData. The music methods skip that check, so the sound switch does not
 * silence background music.
 */
using UnityEngine;

/// <summary>
/// 音频工具：音效用标签为 Sound 的 AudioSource，背景音乐用标签为 Music 的 AudioSource（同 MonoBehaviourBase）
/// </summary>
public static class AudioUtils
{
    /// <summary>
    /// 播放音效，声音关闭（UserData.IsSound 为 1）时不播放
    /// </summary>
    public static void playSoundEffect(AudioClip clip)
    {
        if (!IsSoundOn())
        {
            return;
        }
        // The tag lookup runs on every call; if no object has the tag, the effect is dropped
        // silently.
        GameObject soundObj = GameObject.FindGameObjectWithTag("Sound");
        if (soundObj != null)
        {
            AudioSource source = soundObj.GetComponent<AudioSource>();
            // Assigning the clip replaces whatever the shared source was playing, so a new effect
            // cuts off the one before it.
            source.clip = clip;
            source.Play();
        }
    }

    /// <summary>
    /// 用指定的 AudioSource 播放音效
    /// </summary>
    public static void PlayAudio(AudioSource source, AudioClip clip)
    {
        if (!IsSoundOn())
        {
            return;
        }
        source.clip = clip;
        source.Play();
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public static void playBackGroundMusic(AudioClip clip)
    {
        GameObject soundObj = GameObject.FindGameObjectWithTag("Music");
        if (soundObj != null)
        {
            AudioSource source = soundObj.GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public static void stopBackGroundMusic()
    {
        GameObject soundObj = GameObject.FindGameObjectWithTag("Music");
        if (soundObj != null)
        {
            AudioSource source = soundObj.GetComponent<AudioSource>();
            source.Stop();
        }
    }

    // IsSound 0 为开，1 为关；还没有存档时当作开
    private static bool IsSoundOn()
    {
        UserData userData = GlobalManager.getUserData();
        return userData == null || userData.IsSound == 0;
    }
}
