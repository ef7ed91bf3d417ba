/// <summary>Equipment screen prefabs: placeholder until built.</summary>
public static class EquipPrefabs
{
    public static void Register()
    {
    }
}
