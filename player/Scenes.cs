using StandIn;

/// <summary>The scenes in build order, each built in code as its scene file would describe it.</summary>
public static class Scenes
{
    public static void Register()
    {
        Host.AddScene("Logo", LogoScene.Build);
        Host.AddScene("Intro", IntroScene.Build);
        Host.AddScene("MainScreen", MainScreenScene.Build);
        Host.AddScene("EquipScreen", EquipScreenScene.Build);
        Host.AddScene("Main", MainLevelScene.Build);
        Host.AddScene("LaserDemo", LaserDemoScene.Build);
    }
}
