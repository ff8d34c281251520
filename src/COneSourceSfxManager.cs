using UnityEngine;

/// <summary>
/// Plays every sound effect on the one AudioSource beside it.
/// </summary>
public class COneSourceSfxManager : MonoBehaviour
{
    public static COneSourceSfxManager Instance;

    protected AudioSource _audioSource;

    void Awake()
    {
        if (Instance == null) {
            Instance = this;
        }
        _audioSource = GetComponent<AudioSource>();
    }

    public void PlaySfx(AudioClip clip)
    {
        _audioSource.PlayOneShot(clip);
    }
}
