/*
 * Plays a looping engine sound whose pitch follows LineCarControl.Revs. Awake finds the car
 * control on the same object and starts the clip at a random offset. Update maps Revs between
 * pitchMin and pitchMax, scales the result by a per-gear multiplier set in OnGearChange, and adds
 * the offset p that LineCarControl eases while accelerating. An upshift past first gear briefly
 * lowers the volume.
 */
using System.Collections;
using UnityEngine;

public class LineCarAudio : MonoBehaviour
{
    public AudioClip m_AudioClip;
    LineCarControl lineCarControl;
    public AudioSource source;

    public float pitchMultiplier = 1f;
    public float pitchMin = 1f;
    public float pitchMax = 2f;
    float pitch;

    public float p;

    WaitForSeconds ws = new WaitForSeconds(0.1f);

    void Awake()
    {
        lineCarControl = GetComponent<LineCarControl>();
        SetUpEngineAudioSource(m_AudioClip);
    }

    void Update()
    {
        // With the defaults and Revs 0.5, pitch is 1.5. Mathf.Min caps only the top, so Revs below
        // 0 would give pitch below pitchMin.
        pitch = lineCarControl.ULerp(pitchMin, pitchMax, lineCarControl.Revs);
        pitch = Mathf.Min(pitchMax, pitch);

        source.pitch = pitch * pitchMultiplier + p;
    }
    void SetUpEngineAudioSource(AudioClip clip)
    {
        source.playOnAwake = false;
        source.clip = clip;
        source.loop = true;
        source.time = Random.Range(0f, clip.length);
        source.Play();
        source.mute = PreviewLabs.PlayerPrefs.GetBool("Mute");
    }

    //chanage gear
    IEnumerator Chanage()
    {
        // Lowers the volume by 0.25 for 0.1 s, then adds it back.
        source.volume -= 0.25f;
        yield return ws;
        source.volume += 0.25f;
    }

    // Have Upgear and degaer
    public void OnGearChange(int gare , bool up)
    {
        if(up && gare != 1)
        {
            StartCoroutine (Chanage());
        }
        // A gear outside 1 to 5 keeps the previous multiplier.
        switch (gare)
        {
            case 1:
                pitchMultiplier = 0.6f;
                break;
            case 2:
                pitchMultiplier = 0.75f;
                break;
            case 3:
                pitchMultiplier = 0.7f;
                break;
            case 4:
                pitchMultiplier = 0.75f;
                break;
            case 5:
                pitchMultiplier = 0.8f;
                break;
        }
    }
}
