/*
 * Loads, creates and saves the persistent gun data: one params entry per gun (name, level, ammo)
 * and the array of gun names placed in the play slots. Awake picks a writable folder by platform.
 * It then either builds defaults and writes them, or reads the JSON back and replaces both static
 * collections. Other scripts read and change those collections directly or through the getters,
 * then call SaveToFile to persist them. ChangeGunSprite swaps the sprite shown for the active gun,
 * chosen by name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

//data managment script dla shopu, panelu w grze i poszczegolnych broni (ich poziomow, liczby amunicji itp)
public class GunManager : MonoBehaviour
{
    public static GunManager Instance;
    /// <summary>
    /// Static, so it is shared across scenes. The gunName strings here are the keys other scripts
    /// match on, such as GameUIManager when it pairs counters with guns.
    /// </summary>
    public static List<ChangeableGunsParams> actualChangeableGunsParams;
    /// <summary>
    /// One gun name per slot index; GameUIManager skips slots that hold an empty string.
    /// </summary>
    public static string[] gunsInSlots;

    [SerializeField] Sprite magnumSprite;
    [SerializeField] Sprite shotgunSprite;
    [SerializeField] Sprite ak47Sprite;
    [SerializeField] Sprite sniperSprite;
    [SerializeField] Sprite atSprite;
    [SerializeField] Sprite bazookaSprite;
    [SerializeField] Sprite flamethrowerSprite;
    [SerializeField] Sprite freezeSprite;
    [SerializeField] Sprite laserSprite;
    [SerializeField] Sprite teslaSprite;
    [SerializeField] Sprite graviSprite;
    [SerializeField] Sprite maximSprite;
    [SerializeField] SpriteRenderer activeGunSprite;

    static Dictionary<string, int> gunLevelCosts;
    string savePath;
    string savePathFile;
    
    void Awake()
    {
        Instance = this;
        // Android and iPhone players use persistentDataPath; every other platform writes into
        // Application.dataPath.
        savePath = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ? Application.persistentDataPath : Application.dataPath;
        savePathFile = savePath + "/changeableParameters.json";
        actualChangeableGunsParams = new List<ChangeableGunsParams>();
        gunsInSlots = new string[4];
        if (!File.Exists(savePathFile))
        {
            // Creates the file and closes the handle at once so that WriteAllText can open it
            // later. A first run then seeds defaults, with only slot 0 filled, holding Magnum.
            File.Create(savePathFile).Close();
            InitialChangeableGunsParams();
            gunsInSlots[0] = "Magnum";
            SaveToFile();
        }
        else
        {
            string dataFile = File.ReadAllText(savePathFile);
            ChangeableGunsParamsList changelist = JsonUtility.FromJson<ChangeableGunsParamsList>(dataFile);
            // Both static references are replaced by the deserialized objects, so the slot array's
            // length follows what the file holds.
            actualChangeableGunsParams = changelist.changeableGunsParamsList;
            gunsInSlots = changelist.gameGunSetArray;
        }
    }
    //metoda zapisujaca parametry broni i wybrany zestaw paneli
    public void SaveToFile()
    {
        // Writes the params list and the slot array together as one JSON object, overwriting the
        // whole file.
        string json = JsonUtility.ToJson(new ChangeableGunsParamsList { changeableGunsParamsList = actualChangeableGunsParams, gameGunSetArray = gunsInSlots });
        File.WriteAllText(savePathFile, json);
    }

    //stworzenie pól do edycji parametrów
    private void InitialChangeableGunsParams()
    {
        // Seeds twelve guns at level 0 in this order. Magnum starts with 100000 rounds, Shotgun
        // with 20, and the rest with none.
        ChangeableGunsParams m = new ChangeableGunsParams();
        m.gunName = "Magnum";
        m.gunLevel = 0;
        m.ammoAmmount = 100000;
        actualChangeableGunsParams.Add(m);

        ChangeableGunsParams s = new ChangeableGunsParams();
        s.gunName = "Shotgun";
        s.gunLevel = 0;
        s.ammoAmmount = 20;
        actualChangeableGunsParams.Add(s);

        //ak47
        ChangeableGunsParams a = new ChangeableGunsParams();
        a.gunName = "AK47";
        a.gunLevel = 0;
        a.ammoAmmount = 0;
        actualChangeableGunsParams.Add(a);

        //bazooka
        ChangeableGunsParams b = new ChangeableGunsParams();
        b.gunName = "Bazooka";
        b.gunLevel = 0;
        b.ammoAmmount = 0;
        actualChangeableGunsParams.Add(b);

        //sniper
        ChangeableGunsParams sn = new ChangeableGunsParams();
        sn.gunName = "SniperRifle";
        sn.gunLevel = 0;
        sn.ammoAmmount = 0;
        actualChangeableGunsParams.Add(sn);

        //at rifle
        ChangeableGunsParams at = new ChangeableGunsParams();
        at.gunName = "ATRifle";
        at.gunLevel = 0;
        at.ammoAmmount = 0;
        actualChangeableGunsParams.Add(at);

        //fthrower
        ChangeableGunsParams f = new ChangeableGunsParams();
        f.gunName = "Flamethrower";
        f.gunLevel = 0;
        f.ammoAmmount = 0;
        actualChangeableGunsParams.Add(f);

        //freezing
        ChangeableGunsParams fra = new ChangeableGunsParams();
        fra.gunName = "FreezingGun";
        fra.gunLevel = 0;
        fra.ammoAmmount = 0;
        actualChangeableGunsParams.Add(fra);

        //laser
        ChangeableGunsParams la = new ChangeableGunsParams();
        la.gunName = "Laser";
        la.gunLevel = 0;
        la.ammoAmmount = 0;
        actualChangeableGunsParams.Add(la);

        //tesla
        ChangeableGunsParams t = new ChangeableGunsParams();
        t.gunName = "Tesla";
        t.gunLevel = 0;
        t.ammoAmmount = 0;
        actualChangeableGunsParams.Add(t);

        //gravi
        ChangeableGunsParams g = new ChangeableGunsParams();
        g.gunName = "GraviGun";
        g.gunLevel = 0;
        g.ammoAmmount = 0;
        actualChangeableGunsParams.Add(g);

        //maxim
        ChangeableGunsParams mx = new ChangeableGunsParams();
        mx.gunName = "Maxim";
        mx.gunLevel = 0;
        mx.ammoAmmount = 0;
        actualChangeableGunsParams.Add(mx);
    }

    public void ChangeGunSprite(string activeGunName)
    {
        // Names must match the gunName strings exactly; an unknown name leaves the current sprite
        // in place.
        switch (activeGunName)
        {
            case "Magnum":
                activeGunSprite.sprite = magnumSprite;
                break;
            case "Shotgun":
                activeGunSprite.sprite = shotgunSprite;
                break;
            case "AK47":
                activeGunSprite.sprite = ak47Sprite;
                break;
            case "Bazooka":
                activeGunSprite.sprite = bazookaSprite;
                break;
            case "ATRifle":
                activeGunSprite.sprite = atSprite;
                break;
            case "Flamethrower":
                activeGunSprite.sprite = flamethrowerSprite;
                break;
            case "SniperRifle":
                activeGunSprite.sprite = sniperSprite;
                break;
            case "FreezingGun":
                activeGunSprite.sprite = freezeSprite;
                break;
            case "Maxim":
                activeGunSprite.sprite = maximSprite;
                break;
            case "Laser":
                activeGunSprite.sprite = laserSprite;
                break;
            case "Tesla":
                activeGunSprite.sprite = teslaSprite;
                break;
            case "GraviGun":
                activeGunSprite.sprite = graviSprite;
                break;
        }
    }

    /// <summary>
    /// Returns the shared list itself, so changes made by callers alter the data that SaveToFile
    /// writes.
    /// </summary>
    public List<ChangeableGunsParams> GetActualChangeableParamsList()
    {
        return actualChangeableGunsParams;
    }

    /// <summary>
    /// Returns the shared slot array itself rather than a copy.
    /// </summary>
    public string[] GetGameGunsSetArray()
    {
        return gunsInSlots;
    }
}
