using StandIn;
using UnityEngine;

/// <summary>
/// Zombie prefabs: one per Zombie class under ZombiesPrefabs/ (WavesManager loads them by name), and
/// the life bar, debuffs, zombie shots, small hippo and egg child that UtilityManager hands out.
/// </summary>
public static class ZombiePrefabs
{
    /// <summary>The zombies' physics layer; zombies do not collide with each other (project setting).</summary>
    public const int Layer = 8;

    public static GameObject LifeBar;
    public static GameObject DebuffManager;
    public static GameObject PoisonedDebuff;
    public static GameObject FreezedDebuff;
    public static GameObject FiredDebuff;
    public static GameObject ZombieBullet;
    public static GameObject SpittingZombieBullet;
    public static GameObject SmallHippoZombie;
    public static GameObject EggChildZombie;

    public static void Register()
    {
        LifeBar = Host.Asset("Prefabs/LifeBar", () =>
        {
            GameObject go = new GameObject("LifeBar");
            Make.Sprite(go, 10);
            go.AddComponent<_2dxFX_EnergyBar>();
            return go;
        });
        DebuffManager = Host.Asset("Prefabs/DebuffManager", () =>
        {
            GameObject go = new GameObject("DebuffManager");
            go.AddComponent<DebuffManager>();
            return go;
        });
        PoisonedDebuff = Debuff<PoisonedDebuff>();
        FreezedDebuff = Debuff<FreezedDebuff>();
        FiredDebuff = Debuff<FiredDebuff>();
        ZombieBullet = Host.Asset("Prefabs/ZombieBullet", () =>
        {
            GameObject go = Shot("ZombieBullet");
            Make.Add<ZombieBullet>(go, "bulletSpeed", 12f);
            return go;
        });
        SpittingZombieBullet = Host.Asset("Prefabs/ZombieSpitBullet", () =>
        {
            GameObject go = Shot("ZombieSpitBullet");
            Make.Add<ZombieSpitBullet>(go, "flyDuration", 1.2f);
            return go;
        });

        // Walkers.
        Zombie<HyenaZombie>(1f, 1.5f, 5);
        Zombie<DogZombie>(1.2f, 1f, 6);
        Zombie<RatZombie>(1f, 0.8f, 8);
        Zombie<KamikazeZombie>(1f, 1.5f, 10);
        Zombie<JumpingZombie>(1f, 1.5f, 12, "flyDuration", 1f);
        Zombie<SnakeZombie>(1.4f, 0.8f, 12, "spitAttackPower", 10f, "offsetBetweenSplits", 2f);
        Host.Asset("ZombiesPrefabs/CameleoZombie", () =>
        {
            GameObject go = Body("CameleoZombie", 1f, 1.5f);
            go.AddComponent<_2dxFX_NewTeleportation>();
            Make.Add<CameleoZombie>(go, "reward", 15, "fadeSpeed", 2f);
            return go;
        });
        Zombie<ShootingZombie>(1f, 1.5f, 15, "fireRate", 0.5f, "ammoAmmountInBurst", 3);
        Zombie<TurtleZombie>(1.5f, 1f, 18);
        Zombie<ArmoredZombie>(1.2f, 1.6f, 25);
        Zombie<RhinoZombie>(2f, 1.5f, 25);
        SmallHippoZombie = Zombie<PregnantBabyZombie>(0.8f, 0.8f, 5, "flyDuration", 1f);
        Zombie<PregnantZombie>(1.8f, 1.8f, 25);
        EggChildZombie = Zombie<EggChildZombie>(0.8f, 0.8f, 5);

        // Fliers.
        Zombie<FlyingZombie>(1.2f, 1f, 10);
        Zombie<DiveFlyingZombie>(1.2f, 1f, 12);
        Zombie<StingerZombie>(1f, 1f, 15);
        Zombie<EggZombie>(0.5f, 0.6f, 5);
        Host.Asset("ZombiesPrefabs/EggCarrierZombie", () =>
        {
            GameObject go = Body("EggCarrierZombie", 1.2f, 1f);
            GameObject egg = Body("EggZombie", 0.5f, 0.6f);
            egg.transform.SetParent(go.transform, false);
            egg.transform.localPosition = new Vector3(0, -0.8f, 0);
            Make.Add<EggZombie>(egg, "reward", 5);
            Make.Add<EggCarrierZombie>(go, "reward", 15, "eggZombie", egg);
            return go;
        });

        // The transport drops paratroopers, who land and turn into a walking soldier.
        GameObject soldier = Host.Asset("Prefabs/ParatrooperZombie", () =>
        {
            GameObject go = Body("ParatrooperZombie", 1f, 1.5f);
            Make.Add<HyenaZombie>(go, "reward", 8);
            return go;
        });
        GameObject paratrooper = Zombie<TransportParatrooperZombie>(1f, 1.5f, 5, "paratrooper", soldier);
        Host.Asset("ZombiesPrefabs/TransportFlyingZombie", () =>
        {
            GameObject go = Body("TransportFlyingZombie", 2.5f, 1.2f);
            GameObject unload = Make.World("UnloadPoint", go.transform, 0, -0.8f);
            Make.Add<TransportFlyingZombie>(go, "reward", 30, "paratroop", paratrooper, "unloadPoint", unload.transform);
            return go;
        });
    }

    /// <summary>A zombie prefab named after its class, with its reward and serialized fields.</summary>
    private static GameObject Zombie<T>(float w, float h, int reward, params object[] fields) where T : Zombie
    {
        string name = typeof(T).Name;
        return Host.Asset("ZombiesPrefabs/" + name, () =>
        {
            GameObject go = Body(name, w, h);
            Make.Add<T>(go, Make.Fields("reward", reward, fields));
            return go;
        });
    }

    /// <summary>A zombie's body: sprite, solid box, a body and the animator.</summary>
    private static GameObject Body(string name, float w, float h)
    {
        GameObject go = new GameObject(name);
        go.layer = Layer;
        Make.Sprite(go, 1);
        Make.Box(go, w, h);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>A debuff icon: its script and the sprite it draws above the zombie.</summary>
    private static GameObject Debuff<T>() where T : Debuff
    {
        string name = typeof(T).Name;
        return Host.Asset("Prefabs/" + name, () =>
        {
            GameObject go = new GameObject(name);
            Make.Sprite(go);
            Make.Add<T>(go, "debuffSprite", Make.Sprite(name + "Icon"));
            return go;
        });
    }

    /// <summary>
    /// A zombie shot: sprite, a body and a small trigger box, off until the script turns
    /// it on where the shot lands (so it does not trigger on the shooter the step it appears).
    /// </summary>
    private static GameObject Shot(string name)
    {
        GameObject go = new GameObject(name);
        Make.Sprite(go, 5);
        Make.Box(go, 0.3f, 0.3f, true).enabled = false;
        go.AddComponent<Rigidbody2D>();
        return go;
    }
}
