/// <summary>Main (a level): placeholder until built.</summary>
public static class MainLevelScene
{
    public static void Build()
    {
        Make.Camera();
        Make.Canvas();
    }
}
