/*
 * Plays a random clip from music whenever the AudioSource is idle, including at startup.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public AudioClip[] music;

    AudioSource src;
    void Start()
    {
        src = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!src.isPlaying)
        {
            resetMusic();
        }
    }
    void resetMusic()
    {
        // Integer Random.Range excludes the upper bound, so the index stays within music.
        src.clip = music[Random.Range(0, music.Length)];
        src.Play();
    }
    
}
