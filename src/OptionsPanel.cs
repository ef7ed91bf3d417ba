/*
 * Drives the options panel: five tick markers, each tied to an integer PlayerPrefs flag. Start
 * syncs every marker to its stored flag. Each Switch method plays a check sound, flips the flag
 * between 0 and 1, and updates its marker. For the sound flags ("*Off"), 0 means enabled, so a
 * visible marker means the sound is on. SkipIntroOff is the other way round: its marker shows when
 * the flag is 1, which makes GoblinLogo go straight to MainScreen. Music and zombie-roar changes
 * also reach live objects through MainMusicTheme and ZombieRoar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OptionsPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject musicMarker;
    [SerializeField]
    private GameObject gunSoundsMarker;
    [SerializeField]
    private GameObject zombieRoarMarker;
    [SerializeField]
    private GameObject soundsMarker;
    [SerializeField]
    private GameObject introMarker;

    private void Start()
    {
        // Writes the stored music flag to the console each time the panel starts.
        print("MUSIC = " + PlayerPrefs.GetInt("MusicOff"));

        if (PlayerPrefs.GetInt("MusicOff") == 0)
        {
            musicMarker.SetActive(true);
        }
        else
        {
            print("MARKER OFF");
            musicMarker.SetActive(false);
        }

        if (PlayerPrefs.GetInt("WeaponSoundOff") == 0)
        {
            gunSoundsMarker.SetActive(true);
        }
        else
        {
            gunSoundsMarker.SetActive(false);
        }

        if (PlayerPrefs.GetInt("ZombieRoarSoundOff") == 0)
        {
            zombieRoarMarker.SetActive(true);
        }
        else
        {
            zombieRoarMarker.SetActive(false);
        }

        if (PlayerPrefs.GetInt("SoundOff") == 0)
        {
            soundsMarker.SetActive(true);
        }
        else
        {
            soundsMarker.SetActive(false);
        }

        // The marker here is inverted relative to the others: it is shown when the flag is 1,
        // meaning the intro will be skipped.
        if (PlayerPrefs.GetInt("SkipIntroOff") == 0)
        {
            introMarker.SetActive(false);
        }
        else
        {
            introMarker.SetActive(true);
        }
    }

    /// <summary>
    /// Turning music off stops it at once. Turning it back on restarts it only when the active
    /// scene is not "Main", so in that scene music resumes only through other code.
    /// </summary>
    public void SwitchMusic()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.checkSound);
        if (PlayerPrefs.GetInt("MusicOff") == 0)
        {
            PlayerPrefs.SetInt("MusicOff", 1);
            musicMarker.SetActive(false);
            MainMusicTheme.Instance.StopMusic();
        }
        else
        {
            PlayerPrefs.SetInt("MusicOff", 0);
            musicMarker.SetActive(true);
            if (SceneManager.GetActiveScene().name != "Main")
            {
                MainMusicTheme.Instance.PlayMusic();
            }
        }
    }

    public void SwitchGunSounds()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.checkSound);
        if (PlayerPrefs.GetInt("WeaponSoundOff") == 0)
        {
            PlayerPrefs.SetInt("WeaponSoundOff", 1);
            gunSoundsMarker.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("WeaponSoundOff", 0);
            gunSoundsMarker.SetActive(true);
        }
    }

    public void SwitchZombieRoar()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.checkSound);
        // In the "Main" scene, ZombieRoar.Instance handles the toggle, and the marker is then set
        // from whatever value the pref holds afterwards. In other scenes, only the pref is flipped
        // here.
        if (SceneManager.GetActiveScene().name == "Main")
        {
            ZombieRoar.Instance.SwitchZombieRoar();
            if (PlayerPrefs.GetInt("ZombieRoarSoundOff") == 0)
            {
                zombieRoarMarker.SetActive(true);
            }
            else
            {
                zombieRoarMarker.SetActive(false);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("ZombieRoarSoundOff") == 0)
            {
                PlayerPrefs.SetInt("ZombieRoarSoundOff", 1);
                zombieRoarMarker.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("ZombieRoarSoundOff", 0);
                zombieRoarMarker.SetActive(true);
            }
        }
    }

    public void SwitchSounds()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.checkSound);
        if (PlayerPrefs.GetInt("SoundOff") == 0)
        {
            PlayerPrefs.SetInt("SoundOff", 1);
            soundsMarker.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("SoundOff", 0);
            soundsMarker.SetActive(true);
        }
    }

    public void SwitchSkipIntro()
    {
        // A 1 stored here makes GoblinLogo load MainScreen instead of Intro on the next launch.
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.checkSound);
        if (PlayerPrefs.GetInt("SkipIntroOff") == 0)
        {
            PlayerPrefs.SetInt("SkipIntroOff", 1);
            introMarker.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("SkipIntroOff", 0);
            introMarker.SetActive(false);
        }
    }

    /// <summary>
    /// Only hides the panel. Prefs are written as each option is clicked, so closing saves nothing
    /// more.
    /// </summary>
    public void CloseOptionPanel()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
        gameObject.SetActive(false);
    }
}
