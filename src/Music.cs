/*
 * Music player that sets itself as the static instance in Awake. Play loads the clip at the Type's
 * index into this object's AudioSource and starts it, so clips must follow Type's order.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public enum Type
    {
        MainMusic
    }

    public AudioClip[] clips;

    public static Music instance;

    void Awake()
    {
        instance = this;
    }

    public void Play(Type type)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = clips[(int)type];
        source.Play();
    }
}
