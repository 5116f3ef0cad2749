/*
 * Plays the assigned audio source once when the object starts.
 */
using UnityEngine;
public class Sound : MonoBehaviour
{
    public AudioSource audioSource;
    private void Start()
    {
        audioSource.Play();
    }
}
