/*
 * Plays the game's sounds in each scene. Clips come through ResManager from ResDir in Resources:
 * effects on btnAudioSource (or at a point), music looped on musicAudioCSource, one looping
 * effect on loopAudioSource. Nothing plays while the sound setting is muted.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

    /// <summary>
    /// This scene's SoundManager, or null when the scene has none.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }
            return instance;
        }
    }

    public AudioSource musicAudioCSource;   // 背景音乐
    public AudioSource btnAudioSource;      // 按钮与音效
    public AudioSource loopAudioSource;     // 循环音效

    private AudioSource pointAudioSource;   // 定点音效

    public string ResDir
    {
        get
        {
            return "Sounds/";
        }
    }

    void Awake()
    {
        instance = this;
        GameObject point = new GameObject("PointAudio");
        point.transform.parent = transform;
        pointAudioSource = point.AddComponent<AudioSource>();
    }

    AudioClip GetClip(string name)
    {
        return ResManager.Instance.LoadPrefab<AudioClip>(ResDir + name);
    }

    public void PlayAudio(string name)
    {
        Play(btnAudioSource, name, false);
    }

    public void PlayAudio(string name, Vector3 position)
    {
        pointAudioSource.transform.position = position;
        Play(pointAudioSource, name, false);
    }

    /// <summary>
    /// Loops the music; when muted it is only kept for PlayBGM().
    /// </summary>
    public void PlayBGM(string name)
    {
        musicAudioCSource.clip = GetClip(name);
        PlayBGM();
    }

    /// <summary>
    /// Replays the current music, or stops it when muted.
    /// </summary>
    public void PlayBGM()
    {
        if (SetManager.Instance.SoundMute)
        {
            musicAudioCSource.Stop();
        }
        else if (musicAudioCSource.clip != null)
        {
            musicAudioCSource.loop = true;
            musicAudioCSource.Play();
        }
    }

    public void PlayLoopAuido(string name)
    {
        Play(loopAudioSource, name, true);
    }

    public void StopLoopAudio()
    {
        // Not looping any more, so a resume (which replays looping sources) leaves it silent.
        loopAudioSource.loop = false;
        loopAudioSource.Stop();
    }

    public void StopBtnSource()
    {
        btnAudioSource.Stop();
    }

    void Play(AudioSource source, string name, bool loop)
    {
        if (SetManager.Instance.SoundMute)
        {
            return;
        }
        source.clip = GetClip(name);
        source.loop = loop;
        source.Play();
    }
}
