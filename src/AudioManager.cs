using UnityEngine;

/// <summary>
/// The audio sources the game plays through: music, one-shot effects and the looping effect.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource bgmAudioSource;
    public AudioSource sfxAudioSource;
    public AudioSource sfxLoopAudioSource;
}
