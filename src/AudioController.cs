using UnityEngine;

/// <summary>
/// Plays the game's sound effects once on the AudioSource of the object tagged "Audio".
/// </summary>
public class AudioController : MonoBehaviour
{
    public AudioClip PlayerMove;
    public AudioClip PlayerAttack;
    public AudioClip PlayerMeleeAttack;

    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySfx(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
