/*
 * Plays the roar clip from SoundManager on this object's AudioSource at start unless
 * ZombieRoarSoundOff is set; SwitchZombieRoar flips that preference and playback together.
 */
using UnityEngine;

public class ZombieRoar : MonoBehaviour
{
    public static ZombieRoar Instance;

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("ZombieRoarSoundOff") == 0)
        {
            // Runs in Start so that SoundManager.Instance, set in its Awake, already exists when
            // both objects load together.
            GetComponent<AudioSource>().clip = SoundManager.Instance.GetZombieRoar();
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = null;
        }
    }

    public void SwitchZombieRoar()
    {
        if (PlayerPrefs.GetInt("ZombieRoarSoundOff") == 0)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = null;
            PlayerPrefs.SetInt("ZombieRoarSoundOff", 1);
        }
        else
        {
            GetComponent<AudioSource>().clip = SoundManager.Instance.GetZombieRoar();
            GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("ZombieRoarSoundOff", 0);
        }    
    }
}
