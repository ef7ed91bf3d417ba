/*
 * Keeps one persistent music player across scene loads: the first instance registers itself, later
 * ones destroy their own GameObject, and playback follows the MusicOff preference.
 */
using UnityEngine;

public class MainMusicTheme : MonoBehaviour
{
    public static MainMusicTheme Instance;

    AudioSource audioSource;
    
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();

        if (Instance == null)
        {
            Instance = this;         
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
        }

        // Any nonzero MusicOff value stops playback; a missing key reads as 0.
        if (PlayerPrefs.GetInt("MusicOff") != 0)
        {
            StopMusic();
        }

        DontDestroyOnLoad(gameObject);
    }

    public void PlayMusic()
    {
        if (PlayerPrefs.GetInt("MusicOff") == 0)
        {
            audioSource.Play();
        }
    }

    public void StopMusic()
    {
        audioSource.Stop();
    }

    
}
