/*
 * Plays sound effects on this object's single AudioSource, so each new sound replaces the clip set
 * before. Each enum value indexes its clip array, so otherClips must follow Others' order and
 * buttonClips must follow Button's.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public enum Others
    {
        Buy,
        Merge,
        Unswap,
        Start,
        Goal
    }

    public enum Button
    {
        Default
    }

    public AudioClip[] otherClips;
    public AudioClip[] buttonClips;

    public static Sound instance;

    void Awake()
    {
        instance = this;
    }

    public void Play(Others type)
    {
        Play(otherClips[(int)type]);
    }

    public void PlayButton(Button type)
    {
        Play(buttonClips[(int)type]);
    }

    void Play(AudioClip clip)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = clip;
        source.Play();
    }
}
