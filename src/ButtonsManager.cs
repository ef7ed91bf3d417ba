/*
 * Holds the UI button handlers that switch equipment screens, toggle pause through GameManager, or
 * load levels. Each handler plays the click sound after its action.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsManager : MonoBehaviour {

    public static ButtonsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void OpenShop()
    {
        EquipmentUIManager.Instance.SwitchScreen(ScreenType.Shop);
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }

    public void CloseShop()
    {
        EquipmentUIManager.Instance.SwitchScreen(ScreenType.Equip);
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }

    public void OpenMap()
    {
        EquipmentUIManager.Instance.SwitchScreen(ScreenType.Map);
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }

    public void CloseMap()
    {
        EquipmentUIManager.Instance.SwitchScreen(ScreenType.Equip);
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }

    public void ShowPausePanel()
    {
        // Pausing only changes the game state, and HidePausePanel returns the state to InAction.
        GameManager.Instance.ChangeGameState(GameState.Pause);
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }

    public void HidePausePanel()
    {
        GameManager.Instance.ChangeGameState(GameState.InAction);
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }

    public void BackToMenu()
    {
        //get amount of ammo from gun and save
        ActiveGun.Instance.saveActiveGunAmmoAmmount(GunManager.Instance.GetActualChangeableParamsList());
        

        // The active gun's ammo is saved first, so its remaining ammo carries over to the equip
        // screen.
        LevelLoader.Instance.LoadLevel("EquipScreen");
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }

    public void Restart()
    {
        //get amount of ammo from gun
        ActiveGun.Instance.saveActiveGunAmmoAmmount(GunManager.Instance.GetActualChangeableParamsList());

        // Reloads the level number stored in PlayerPrefs, and if the key was never set, GetInt
        // returns 0.
        LevelLoader.Instance.LoadLevel(PlayerPrefs.GetInt("LevelNumber"));
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }

    public void NextLevel()
    {
        // Loads the level after the stored number, so a stored 4 loads 5. Unlike Restart, it saves
        // no ammo first.
        LevelLoader.Instance.LoadLevel(PlayerPrefs.GetInt("LevelNumber") + 1);
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }
}
