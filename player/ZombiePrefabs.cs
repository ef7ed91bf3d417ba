using UnityEngine;

/// <summary>Zombie prefabs: placeholder until built.</summary>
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
    }
}
