using UnityEngine;

/// <summary>
/// Hit sounds of the wave. TestWave plays clip 0 for a sine, 1 for a triangle and 2 for a sawtooth
/// through the AudioSource on the same object.
/// </summary>
public class WaveSounds : MonoBehaviour
{
    public AudioClip[] clips;

    public void PlaySound(int index)
    {
        GetComponent<AudioSource>().PlayOneShot(clips[index]);
    }
}
