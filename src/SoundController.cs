using UnityEngine;

public class SoundController : MonoBehaviour
{
    static SoundController instance;

    public AudioClip[] stepSounds;
    public AudioClip[] hitSounds;

    void Awake()
    {
        instance = this;
    }

    public static SoundController Instance()
    {
        return instance;
    }
}
