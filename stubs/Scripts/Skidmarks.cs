// Stand-in for the standard assets' Skidmarks script: marks are kept (not drawn) in a ring
// buffer of fixed capacity, and its audio sounds the skid while marks are laid.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
    private const int MAX_MARKS = 1024;

    private struct MarkSection
    {
        public Vector3 pos;
        public Vector3 normal;
        public float intensity;
        public int lastIndex;
    }

    public AudioSource audio;
    private MarkSection[] marks = new MarkSection[MAX_MARKS];
    private int markCount;

    void Awake()
    {
        if (!audio)
        {
            audio = gameObject.AddComponent<AudioSource>();
        }
    }

    // Adds a mark joined to the one at lastIndex (-1: a new trail) and returns its index.
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
    {
        int index = markCount % MAX_MARKS;
        marks[index].pos = pos;
        marks[index].normal = normal;
        marks[index].intensity = Mathf.Clamp(intensity, 0f, 1f);
        marks[index].lastIndex = lastIndex;
        markCount++;
        if (!audio.isPlaying)
        {
            audio.Play();
        }
        return index;
    }
}
