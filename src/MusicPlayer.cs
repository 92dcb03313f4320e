/*
 * Plays one random track on Awake through the attached AudioSource and shows its cover, title and
 * artist, taken from four lists matched by index.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

public class MusicPlayer : MonoBehaviour
{
    public List<AudioClip> musicPlayers;
    public List<Texture2D> musicImages;
    public List<string> musicNames;
    public List<string> musicArtists;
    public RawImage uiImage;
    public TextMeshProUGUI title, artist;

    public static MusicPlayer Instance { get; private set; }
    private AudioSource musicController;
    public void Awake()
    {
        musicController = GetComponent<AudioSource>();

        PlayRandomMusicClip();
    }

    public void PlayRandomMusicClip() {

        // The int Random.Range excludes its upper bound, so three clips give index 0, 1 or 2; the
        // other lists need as many entries.
        int randomMusicClipIndex = Random.Range(0, musicPlayers.Count);

        musicController.clip = musicPlayers[randomMusicClipIndex];

        uiImage.texture = musicImages[randomMusicClipIndex];
        title.text = musicNames[randomMusicClipIndex];
        artist.text = musicArtists[randomMusicClipIndex];

        musicController.Play();
    }
}
