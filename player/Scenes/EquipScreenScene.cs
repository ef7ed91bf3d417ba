/// <summary>EquipScreen: placeholder until built.</summary>
public static class EquipScreenScene
{
    public static void Build()
    {
        Make.Camera();
        Make.Canvas();
    }
}
