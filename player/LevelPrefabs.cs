using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Level prefabs: every gun's bullet, the spark and explosions, the items, the assistant towers,
/// bonuses and their carriers, the reward text, the gun and item buttons with their counter, the
/// timeline label, help panels, fence and nest models and backgrounds.
/// </summary>
public static class LevelPrefabs
{
    public static GameObject MagnumBullet;
    public static GameObject Shot;
    public static GameObject ShotgunBullet;
    public static GameObject AK47Bullet;
    public static GameObject MaximBullet;
    public static GameObject SniperBullet;
    public static GameObject ATBullet;
    public static GameObject BazookaBullet;
    public static GameObject FireBullet;
    public static GameObject FreezeBullet;
    public static GameObject GraviBullet;
    public static GameObject Laser;
    public static GameObject LaserBullet;
    public static GameObject Lightning;
    public static GameObject TeslaBullet;
    public static GameObject GrenadeBullet;
    public static GameObject BulletSpark;

    public static GameObject Exploison;
    public static GameObject FreezeExploison;
    public static GameObject GraviExploison;
    public static GameObject KamikazeExploison;
    public static GameObject ExploisonKamiZombie;

    public static GameObject Mine;
    public static GameObject SmallFence;
    public static GameObject SmallElectricFence;
    public static GameObject MonkeyFighter;
    public static GameObject Spikes;
    public static GameObject MonkeyKamikazeAim;
    public static GameObject MonkeyKamikaze;
    public static GameObject AirStrikeAim;
    public static GameObject AirStrikeRocket;
    public static GameObject Blitz;
    public static GameObject Repair;
    public static GameObject Napalm;

    public static GameObject ShmeiserAssistant;
    public static GameObject FreezeAssistant;
    public static GameObject GrenadeAssistant;
    public static GameObject AntiAirAssistant;

    public static GameObject RewardText;
    public static GameObject KillBonus;
    public static GameObject AirBonus;
    public static GameObject RandomFlyBonusCarrier;
    public static GameObject SineFlyingBonusCarrier;

    public static List<GameObject> GunButtons;
    public static List<GameObject> ItemButtons;
    public static GameObject AmmountCounter;
    public static GameObject WaveLabel;

    /// <summary>Help panels for levels 1, 16, 21, 26, 41 and 51 (LevelNumber 0, 15, 20, 25, 40, 50).</summary>
    public static GameObject[] HelpPanels;
    /// <summary>Fence models for fence levels 0, 1, 3, 5 and nest models for 0, 2, 3, 4.</summary>
    public static GameObject[] Fences;
    public static GameObject[] Nests;
    /// <summary>City, forest, jungle and desert.</summary>
    public static GameObject[] Backgrounds;

    public static void Register()
    {
        Effects();
        Bullets();
        Items();
        Assistants();
        Bonuses();
        Buttons();
        Models();
    }

    private static GameObject Prefab(string name, Func<GameObject> build)
    {
        return Host.Asset("Level/" + name, build);
    }

    /// <summary>
    /// A bullet: sprite, trigger box, a body (so it meets colliders that have none) and the
    /// audio source Bullet requires.
    /// </summary>
    private static GameObject Projectile(string name, float w, float h)
    {
        GameObject go = new GameObject(name);
        Make.Sprite(go, 5);
        Make.Box(go, w, h, true);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<AudioSource>().playOnAwake = false;
        return go;
    }

    private static void Effects()
    {
        BulletSpark = Prefab("BulletSpark", () =>
        {
            GameObject go = new GameObject("BulletSpark");
            Make.Sprite(go, 6);
            go.AddComponent<BulletSpark>();
            return go;
        });
        Laser = Prefab("Laser", () =>
        {
            GameObject go = new GameObject("Laser");
            go.AddComponent<TwoDLaserPack.LineBasedLaser>();
            return go;
        });
        Lightning = Prefab("Lightning", () =>
        {
            GameObject go = new GameObject("Lightning");
            go.AddComponent<DigitalRuby.ThunderAndLightning.LightningBoltPathScript>();
            return go;
        });
        Exploison = Blast<Exploison>("Exploison", 1.5f);
        KamikazeExploison = Blast<Exploison>("KamikazeExploison", 2f);
        ExploisonKamiZombie = Blast<ExploisonKamiZombie>("ExploisonKamiZombie", 1.5f);
        FreezeExploison = Blast<FreezeExploison>("FreezeExploison", 1.5f, "freezeTime", 3f);
        GraviExploison = Blast<GraviExploison>("GraviExploison", 1.5f, "graviDistance", 3f, "graviSpeed", 6f);
    }

    /// <summary>
    /// An explosion prefab with its script and serialized fields: sprite, trigger circle and a body
    /// (the kamikaze blast hits the static fence).
    /// </summary>
    private static GameObject Blast<T>(string name, float radius, params object[] fields) where T : MonoBehaviour
    {
        return Prefab(name, () =>
        {
            GameObject go = new GameObject(name);
            Make.Sprite(go, 7);
            Make.Circle(go, radius);
            go.AddComponent<Rigidbody2D>();
            Make.Add<T>(go, fields);
            return go;
        });
    }

    private static void Bullets()
    {
        MagnumBullet = Bullet<MagnumBullet>(0.3f, 0.3f, 40f);
        Shot = Prefab("Shot", () =>
        {
            GameObject go = new GameObject("Shot");
            Make.Sprite(go, 5);
            Make.Circle(go, 0.2f);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<AudioSource>().playOnAwake = false;
            Make.Add<Shot>(go, "bulletSpeed", 40f);
            return go;
        });
        // Only a spawner: it lives one physics step and makes the pellets.
        ShotgunBullet = Prefab("ShotgunBullet", () =>
        {
            GameObject go = new GameObject("ShotgunBullet");
            go.AddComponent<AudioSource>().playOnAwake = false;
            Make.Add<ShotgunBullet>(go, "bulletSpeed", 40f, "shotPrefab", Shot);
            return go;
        });
        AK47Bullet = Bullet<AK47Bullet>(0.3f, 0.3f, 40f);
        MaximBullet = Bullet<MaximBullet>(0.3f, 0.3f, 40f);
        SniperBullet = Prefab("SniperBullet", () =>
        {
            GameObject go = Projectile("SniperBullet", 0.6f, 0.2f);
            GameObject hide = Make.World("SniperBulletHide", go.transform, -0.5f, 0);
            Make.Sprite(hide, 5);
            hide.AddComponent<SniperBulletHide>();
            Make.Add<SniperBullet>(go, "bulletSpeed", 40f);
            return go;
        });
        ATBullet = Bullet<ATBullet>(0.4f, 0.3f, 45f);
        BazookaBullet = Bullet<BazookaBullet>(0.6f, 0.3f, 20f);
        FireBullet = Prefab("FireBullet", () =>
        {
            // The flame reaches 6 units ahead of the muzzle, past the fence. The stand-in does not
            // turn colliders, so its hit area is a circle on a child that turns with the flame:
            // 3 to 6 units along the aim, where the zombies at the fence stand.
            GameObject go = new GameObject("FireBullet");
            Make.Sprite(go, 5);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<AudioSource>().playOnAwake = false;
            Make.Circle(Make.World("Flame", go.transform, 4.5f, 0), 1.5f);
            Make.Add<FireBullet>(go, "bulletSpeed", 0f, "speed", 10f);
            return go;
        });
        FreezeBullet = Bullet<FreezeBullet>(0.4f, 0.4f, 20f);
        GraviBullet = Bullet<GraviBullet>(0.4f, 0.4f, 20f);
        LaserBullet = Bullet<LaserBullet>(0.5f, 0.5f, 0f, "speed", 10f, "laserPrefab", Laser);
        TeslaBullet = Bullet<TeslaBullet>(0.5f, 0.5f, 0f, "speed", 10f, "lightningPrefab", Lightning);
        GrenadeBullet = Bullet<GrenadeBullet>(0.3f, 0.3f, 0f, "flyDuration", 1f);
    }

    /// <summary>A bullet prefab named after its class: a projectile with its speed and serialized fields.</summary>
    private static GameObject Bullet<T>(float w, float h, float speed, params object[] fields) where T : Bullet
    {
        string name = typeof(T).Name;
        return Prefab(name, () =>
        {
            GameObject go = Projectile(name, w, h);
            Make.Add<T>(go, Make.Fields("bulletSpeed", speed, fields));
            return go;
        });
    }

    /// <summary>A placeable item: sprite and a box that is a trigger while it is carried.</summary>
    private static GameObject Item(string name, float w, float h)
    {
        GameObject go = new GameObject(name);
        Make.Sprite(go, 3);
        Make.Box(go, w, h, true);
        return go;
    }

    /// <summary>A placeable item prefab named after its class, with its serialized fields.</summary>
    private static GameObject Placed<T>(float w, float h, params object[] fields) where T : Obstacle
    {
        return Placed<T>(typeof(T).Name, w, h, false, fields);
    }

    /// <summary>A placeable item prefab with its script; an animated one gets its animator before the script.</summary>
    private static GameObject Placed<T>(string name, float w, float h, bool animated, params object[] fields) where T : Obstacle
    {
        return Prefab(name, () =>
        {
            GameObject go = Item(name, w, h);
            if (animated)
            {
                go.AddComponent<Animator>();
            }
            Make.Add<T>(go, fields);
            return go;
        });
    }

    private static void Items()
    {
        Mine = Placed<Mine>(0.8f, 0.4f, "durability", 10f);
        SmallFence = Placed<SmallFence>(0.6f, 1.4f, "durability", 300f);
        SmallElectricFence = Prefab("SmallElectricFence", () =>
        {
            GameObject go = Item("SmallElectricFence", 0.6f, 1.4f);
            GameObject top = Make.World("FirstPathPoint", go.transform, 0, 0.6f);
            GameObject bottom = Make.World("SecondPathPoint", go.transform, 0, -0.6f);
            Make.Add<SmallElectricFence>(go, "durability", 300f, "damage", 2f, "hitTime", 0.5f,
                "lightningPrefab", Lightning, "firstPathPoint", top, "secondPathPoint", bottom);
            return go;
        });
        MonkeyFighter = Placed<AgressiveObstacle>("MonkeyFighter", 0.8f, 1.2f, true, "durability", 300f, "damage", 3f, "hitTime", 1f);
        Spikes = Placed<Spikes>("Spikes", 1.5f, 0.4f, true, "durability", 100f, "poisonTime", 3f, "poisonDamage", 1f, "hideAppearTime", 2f);
        MonkeyKamikazeAim = Placed<MonkeyKamikazeAim>(1f, 1f, "durability", 1f);
        MonkeyKamikaze = Flier<MonkeyKamikaze>(12f);
        AirStrikeAim = Placed<AirStrikeAim>(1f, 1f, "durability", 1f);
        AirStrikeRocket = Flier<AirStrikeRocket>(15f);
        Blitz = Prefab("Blitz", () =>
        {
            GameObject go = new GameObject("Blitz");
            Make.Add<Blitz>(go, "blitzTime", 10f);
            return go;
        });
        Repair = Prefab("Repair", () =>
        {
            GameObject go = new GameObject("Repair");
            go.AddComponent<Repair>();
            return go;
        });
        Napalm = Prefab("Napalm", () =>
        {
            GameObject go = new GameObject("Napalm");
            Make.Add<Napalm>(go, "damage", 10f);
            return go;
        });
    }

    /// <summary>What an item sends flying at its aim (the kamikaze monkey, the rocket), named after its class: a sprite and its speed.</summary>
    private static GameObject Flier<T>(float speed) where T : MonoBehaviour
    {
        string name = typeof(T).Name;
        return Prefab(name, () =>
        {
            GameObject go = new GameObject(name);
            Make.Sprite(go, 6);
            Make.Add<T>(go, "speed", speed);
            return go;
        });
    }

    private static void Assistants()
    {
        // assistantType is the index in AssistantsManager's list: Shmeiser, Freeze, Grenade, AntiAir.
        ShmeiserAssistant = Tower("ShmeiserAssistant", 0, false, AK47Bullet);
        FreezeAssistant = Tower("FreezeAssistant", 1, false, FreezeBullet);
        GrenadeAssistant = Tower("GrenadeAssistant", 2, false, GrenadeBullet);
        AntiAirAssistant = Tower("AntiAirAssistant", 3, true, ATBullet);
    }

    /// <summary>An assistant tower: body, hands that turn to the target, and the fire point on the hands.</summary>
    private static GameObject Tower(string name, int type, bool antiAir, GameObject bullet)
    {
        return Prefab(name, () =>
        {
            GameObject go = new GameObject(name);
            Make.Sprite(go, 2);
            GameObject hands = Make.World("Hands", go.transform, 0.2f, 0.3f);
            Make.Sprite(hands, 3);
            GameObject firePoint = Make.World("FirePoint", hands.transform, 0.9f, 0);
            Make.Add<AsistantTower>(go, "bulletPrefab", bullet, "firePointObj", firePoint.transform,
                "handsWithGunRotationPoint", hands.transform, "isAntiAir", antiAir, "assistantType", type);
            return go;
        });
    }

    private static void Bonuses()
    {
        RewardText = Prefab("RewardText", () =>
        {
            GameObject go = GameObject.CreateUI("RewardText");
            ((RectTransform)go.transform).sizeDelta = new Vector2(300, 60);
            Text t = go.AddComponent<Text>();
            t.raycastTarget = false;
            t.fontSize = 36;
            Make.Add<RewardText>(go, "destroyTime", 2f);
            return go;
        });
        KillBonus = Drop<ImageBulletList, KillBonus>("flyDuration", 1f, "liveTime", 6f, "reward", 25);
        AirBonus = Drop<ItemSlotImages, AirBonus>("flyDuration", 1f, "liveTime", 6f, "reward", 50);
        RandomFlyBonusCarrier = Carrier<RandomFlyBonusCarrier>("hoveringTime", 1.5f, "speed", 3f, "movesNumber", 3, "bonusPrefab", AirBonus);
        SineFlyingBonusCarrier = Carrier<SineFlyingBonusCarrier>("frequency", 20f, "magnitude", 0.05f, "moveSpeed", 3f, "bonusPrefab", AirBonus);
    }

    /// <summary>
    /// A falling bonus named after its class: trigger box for the tap, animator (coin), its picture
    /// as child 0, the sprite list TImages it picks its picture from, and its serialized fields.
    /// </summary>
    private static GameObject Drop<TImages, T>(params object[] fields) where TImages : MonoBehaviour where T : MonoBehaviour
    {
        string name = typeof(T).Name;
        return Prefab(name, () =>
        {
            GameObject go = new GameObject(name);
            Make.Box(go, 0.8f, 0.8f, true);
            go.AddComponent<Animator>();
            GameObject image = Make.World("Image", go.transform, 0, 0);
            Make.Sprite(image, 8);
            Make.Add<TImages>(go);
            Make.Add<T>(go, fields);
            return go;
        });
    }

    /// <summary>A bonus carrier named after its class: sprite, trigger box for the tap, and its serialized fields.</summary>
    private static GameObject Carrier<T>(params object[] fields) where T : MonoBehaviour
    {
        string name = typeof(T).Name;
        return Prefab(name, () =>
        {
            GameObject go = new GameObject(name);
            Make.Sprite(go, 4);
            Make.Box(go, 1.2f, 0.8f, true);
            Make.Add<T>(go, fields);
            return go;
        });
    }

    private static void Buttons()
    {
        AmmountCounter = Prefab("AmmountCounter", () =>
        {
            GameObject go = Make.Ui("AmmountCounter", null, 35, -35, 50, 36);
            go.AddComponent<Image>().raycastTarget = false;
            Make.Text("AmmountText", go.transform, "0", 0, 0, 50, 36);
            go.AddComponent<AmmountCounter>();
            return go;
        });
        GunButtons = new List<GameObject>();
        foreach (GunType gun in Enum.GetValues(typeof(GunType)))
        {
            if (gun == GunType.NoWeapon)
            {
                continue;
            }
            GunButtons.Add(Prefab(gun + "Button", () =>
            {
                Button b = Make.Button(gun + "Button", null, null, 0, 0, 100, 100, null);
                Make.Add<GunButtonInformation>(b.gameObject, "gunType", gun);
                b.gameObject.AddComponent<GunButton>();
                return b.gameObject;
            }));
        }
        ItemButtons = new List<GameObject>();
        foreach (ItemType item in Enum.GetValues(typeof(ItemType)))
        {
            if (item == ItemType.NoItem)
            {
                continue;
            }
            ItemButtons.Add(Prefab(item + "Button", () => ItemButton(item)));
        }
        WaveLabel = Prefab("WaveLabel", () => Make.Image("WaveLabel", null, 0, 0, 16, 40).gameObject);
    }

    /// <summary>
    /// An item button: its press is an EventTrigger PointerDown entry calling
    /// TestExampleButton.OnButtonDown with the item's name, as set in the inspector (the entry
    /// takes event data, so a closure passes the name; clones keep calling the prefab's handler,
    /// which keeps no state). The Blitz button carries the BlitzTimer text.
    /// </summary>
    private static GameObject ItemButton(ItemType item)
    {
        Button b = Make.Button(item + "Button", null, null, 0, 0, 100, 100, null);
        GameObject go = b.gameObject;
        Make.Add<ItemButtonInformation>(go, "itemType", item);
        TestExampleButton handler = go.AddComponent<TestExampleButton>();
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        EventTrigger.Entry down = new EventTrigger.Entry();
        down.eventID = EventTriggerType.PointerDown;
        string name = item.ToString();
        down.callback.AddListener(data => handler.OnButtonDown(name));
        trigger.triggers.Add(down);
        if (item == ItemType.Blitz)
        {
            Text timer = Make.Text("BlitzTimer", go.transform, "", 0, 0, 100, 100);
            timer.fontSize = 40;
            timer.gameObject.AddComponent<BlitzTimer>();
        }
        return go;
    }

    private static void Models()
    {
        HelpPanels = Each(new[] { "HelpPanelLvl1", "HelpPanelLvl16", "HelpPanelLvl21", "HelpPanelLvl26", "HelpPanelLvl41", "HelpPanelLvl51" },
            name => Make.Image(name, null, 0, 0, 1000, 550).gameObject);
        // Models sit relative to FenceAndNestRepresentation at the origin: the fence over the
        // MainBarrier collider, the nest behind it.
        Fences = Each(new[] { "FenceLv0", "FenceLv1", "FenceLv3", "FenceLv5" }, name =>
        {
            GameObject go = Make.World(name, null, -3.5f, -1.8f);
            go.transform.localScale = new Vector3(1f, 5.6f, 1f);
            Make.Sprite(go, 2);
            return go;
        });
        Nests = Each(new[] { "NestLv0", "NestLv2", "NestLv3", "NestLv4" }, name =>
        {
            GameObject go = Make.World(name, null, -5.8f, -2f);
            Make.Sprite(go, 1);
            GameObject bottom = Make.World("BottomPosition", go.transform, 0, -0.6f);
            GameObject top = Make.World("TopPosition", go.transform, 0, 1.4f);
            Make.Add<AssistantNestPlacement>(go, "bottomPosition", bottom.transform, "topPosition", top.transform);
            return go;
        });
        Backgrounds = Each(new[] { "CityBackground", "ForestBackground", "JungleBackground", "DesertBackground" }, name =>
        {
            // Fills the camera's view (x -10.2..13.2, y -5.5..7.7).
            GameObject go = Make.World(name, null, 1.5f, 1.1f);
            go.transform.localScale = new Vector3(23.4f, 13.2f, 1f);
            Make.Sprite(go, -10);
            return go;
        });
    }

    /// <summary>One prefab a name, in order, each built by build(name).</summary>
    private static GameObject[] Each(string[] names, Func<string, GameObject> build)
    {
        GameObject[] prefabs = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i];
            prefabs[i] = Prefab(name, () => build(name));
        }
        return prefabs;
    }
}
