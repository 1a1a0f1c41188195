using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the scene object "AudioSystem" (kept across scenes by GameMgr): one looping bgm source
/// and one effect source. Volumes come from GlobalData, which GameMgr loads from PlayerPrefs.
/// </summary>
public class AudioSystem : MonoBehaviour
{
    public static AudioSystem Instance { get; private set; }

    private AudioSource bgmSource;
    private AudioSource effectSource;

    void Awake()
    {
        Instance = this;
        bgmSource = gameObject.AddComponent<AudioSource>();
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBgm(string resPath)
    {
        bgmSource.clip = Resources.Load<AudioClip>(resPath);
        bgmSource.loop = true;
        bgmSource.volume = GlobalData.BGMVolume;
        bgmSource.Play();
    }

    /// <summary>
    /// Run as a coroutine: waits delay seconds, then plays the clip (looping it if loop).
    /// </summary>
    public IEnumerator PlayEffectAudio(string resPath, float delay = 0, bool loop = false)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        AudioClip clip = Resources.Load<AudioClip>(resPath);
        effectSource.volume = GlobalData.AudioVolume;
        if (loop)
        {
            effectSource.clip = clip;
            effectSource.loop = true;
            effectSource.Play();
        }
        else
        {
            effectSource.PlayOneShot(clip);
        }
    }

    public void SetBgmAudioVolume(float volume)
    {
        bgmSource.volume = volume;
    }

    public void SetEffectAudioVolume(float volume)
    {
        effectSource.volume = volume;
    }
}
