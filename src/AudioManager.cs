/*
 * Singleton that plays one-shot clips through this object's AudioSource; other scripts reach it
 * through Instance.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
  public static AudioManager Instance { get; private set; }
  private AudioSource audioSource;
  void Awake()
  {
    // A second instance only logs a warning and leaves the first one registered.
    if (Instance != null)
    {
      Debug.LogWarning("Cuidado! Más de un AudioManager en escena");
      return;
    }

    Instance = this;
  }

  void Start()
  {
    audioSource = GetComponent<AudioSource>();
  }

  public void ReproducirSonido(AudioClip audio)
  {
    audioSource.PlayOneShot(audio);
  }
}
