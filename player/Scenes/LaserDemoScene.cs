/*
 * Builds the laser demo. A line laser and a sprite laser sit on the left, and a toggle object with
 * a 2×2 box holds references to both. There is also a next-demo button and a button that calls
 * TestDeltaTime.GetDelta.
 */
using TwoDLaserPack;
using UnityEngine;

/// <summary>LaserDemo: the laser pack's demo scripts and the online-time debug script.</summary>
public static class LaserDemoScene
{
    public static void Build()
    {
        Make.Camera();
        Transform canvas = Make.Canvas();
        // The button has no click action here; DemoSceneNavigation receives it as
        // "buttonNextDemo".
        Make.Add<DemoSceneNavigation>(new GameObject("DemoSceneNavigation"),
            "buttonNextDemo", Make.Button("NextDemoButton", canvas, "NEXT DEMO", 760, -480, 300, 80, null));
        LineBasedLaser line = Make.World("LineLaser", null, -3, 2).AddComponent<LineBasedLaser>();
        SpriteBasedLaser sprite = Make.World("SpriteLaser", null, -3, -2).AddComponent<SpriteBasedLaser>();
        GameObject toggle = Make.World("LaserToggle", null, 3, 0);
        Make.Sprite(toggle);
        Make.Box(toggle, 2, 2);
        Make.Add<DemoToggleLaserActive>(toggle, "lineLaserRef", line, "spriteLaserRef", sprite);
        TestDeltaTime delta = Make.Add<TestDeltaTime>(new GameObject("TestDeltaTime"));
        Make.Button("GetDeltaButton", canvas, "GET DELTA", -760, -480, 300, 80, delta.GetDelta);
    }
}
