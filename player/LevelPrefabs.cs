/// <summary>Level prefabs: placeholder until built.</summary>
public static class LevelPrefabs
{
    public static void Register()
    {
    }
}
