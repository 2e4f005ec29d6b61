/*
 * Switches the attached AudioSource between forward and reversed playback by setting its pitch to
 * 1 or -1. Start looks up the source, replacing any value assigned before it runs.
 */
using UnityEngine;

public class BackgroundAudioComponent : MonoBehaviour
{

    public AudioSource m_audioSource;


    // Use this for initialization
    void Start()
    {
        m_audioSource = gameObject.GetComponent<AudioSource>();
    }

    public void PlayNormalAudio()
    {
        m_audioSource.pitch = 1;
    }

    public void PlayReverseAudio()
    {
        m_audioSource.pitch = -1;
    }

    public void ResetAudio()
    {
        PlayNormalAudio();
    }
}
