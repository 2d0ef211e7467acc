/*
 * Plays looping background music in random on and off stretches and can switch to a final track.
 * Update counts the timers only while the loop plays and FaceManager is inactive, then eases the
 * volume toward 0.25 or 0. FadeFinalMusic stops the loop logic, fades out over one second and
 * starts the final clip.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour {

    public static MusicManager Instance;

    AudioSource m_audioSource;

    public float m_musicTimerIn;
    float m_musicTimerOut;

    public AudioClip loopMusic;
    public AudioClip finalMusic;

    public bool m_musicOn;
    public bool playingLoop = true;
    public bool playingFinal;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        m_audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Random.Range with int arguments excludes the maximum, so both timers start between 20
        // and 29 seconds.
        m_musicTimerIn = UnityEngine.Random.Range(20, 30);
        m_musicTimerOut = UnityEngine.Random.Range(20, 30);
    }

    void Update () {

        if(playingLoop && !FaceManager.Instance.active)
        {
            UpdateMusicTimer();
        }

        UpdateVolume();
	}

    void UpdateMusicTimer()
    {
        // While silent, the in-timer counts down; at zero the music turns on for 15 to 19 seconds,
        // and once that runs out it stays off for 30 to 44 seconds.
        if(!m_musicOn)
        {
            m_musicTimerIn -= Time.deltaTime;

            if (m_musicTimerIn <= 0)
            {
                m_musicOn = true;

                m_musicTimerOut = UnityEngine.Random.Range(15,20);
            }

            return;
        }
        else
        {
            m_musicTimerOut -= Time.deltaTime;

            if (m_musicTimerOut <= 0)
            {
                m_musicOn = false;
                m_musicTimerIn = UnityEngine.Random.Range(30, 45);
            }
        }
    }

    void UpdateVolume()
    {
        if(playingLoop)
        {
            if (m_musicOn)
            {
                // Dividing deltaTime by 3 moves the volume about a 180th of the remaining gap per
                // frame at 60 frames per second, a slow fade.
                m_audioSource.volume = Mathf.Lerp(m_audioSource.volume, 0.25f, Time.deltaTime / 3);
            }
            else
            {
                m_audioSource.volume = Mathf.Lerp(m_audioSource.volume, 0f, Time.deltaTime / 3);
            }
        }
        else
        {
            if(playingFinal)
            {
                m_audioSource.volume = Mathf.Lerp(m_audioSource.volume, 0.25f, Time.deltaTime / 3);
            }
        }
    }

    public void ChangeToFinalMusic()
    {
        StartCoroutine(FadeFinalMusic());
    }

    public IEnumerator FadeFinalMusic()
    {
        playingLoop = false;

        float counter = 0f;
        float time = 1f;
        float startVolume = m_audioSource.volume;

        while(counter < time)
        {
            counter += Time.deltaTime;

            m_audioSource.volume = Mathf.Lerp(startVolume, 0, counter / time);
            yield return null;
        }

        m_audioSource.clip = finalMusic;
        m_audioSource.Play();
        playingFinal = true;

        yield return null;
    }
}
