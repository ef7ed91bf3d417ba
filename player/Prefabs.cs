using UnityEngine;

/// <summary>Every prefab, built once when the player starts, before any scene loads.</summary>
public static class Prefabs
{
    public static void Register()
    {
        // The project's layer matrix: zombies pass through each other.
        Physics2D.IgnoreLayerCollision(ZombiePrefabs.Layer, ZombiePrefabs.Layer);
        ZombiePrefabs.Register();
        LevelPrefabs.Register();
        EquipPrefabs.Register();
    }
}
