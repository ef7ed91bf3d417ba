/*
 * Central audio player holding every game clip and one AudioSource; callers reach it through the
 * static Instance, and each play method checks a PlayerPrefs flag first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioClip magnumSound, shotgunSound, ak47Sound, bazookaSound, sniperRifleSound, ATRifleSound, flamethrowerSound, freezeSound, laserSound, teslaSound, graviSound, maximSound, exploisonSound, freezeExploisonSound, graviExploisonSound, reloadSound, clickSound, buySound, checkSound, error;
    public AudioClip zombieRoar, zombieDeath1, zombieDeath2, zombieDeath3, zombieDeath4, zombieDeath5, coinTaken, bonusDestroyed;
    
    AudioSource audioSource;

    void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySoundOneShot(AudioClip clip)
    {
        // General sounds play only while SoundOff is 0 or unset; weapon sounds use the separate
        // WeaponSoundOff flag.
        if (PlayerPrefs.GetInt("SoundOff") == 0)
        {
            // PlayOneShot lets overlapping clips sound together on the one source.
            audioSource.PlayOneShot(clip);
        }       
    }

    public void PlayWeapoOneShot(AudioClip clip)
    {
        if (PlayerPrefs.GetInt("WeaponSoundOff") == 0)
        {
            audioSource.PlayOneShot(clip);
        }
    }
    public void PlayZombieDeathSound()
    {
        // Integer Random.Range excludes the upper bound, so this yields 0 to 4, one value for each
        // death clip, each equally likely.
        switch (Random.Range(0, 5))
        {
            case 0:
                PlaySoundOneShot(zombieDeath1);
                break;
            case 1:
                PlaySoundOneShot(zombieDeath2);
                break;
            case 2:
                PlaySoundOneShot(zombieDeath3);
                break;
            case 3:
                PlaySoundOneShot(zombieDeath4);
                break;
            case 4:
                PlaySoundOneShot(zombieDeath5);
                break;
        }
    }

    public AudioClip GetZombieRoar()
    {
        return zombieRoar;
    }

}
