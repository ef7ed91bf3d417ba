/*
 * A scene-wide registry of item prefabs, reached through Instance once Awake has run. AirStrikeAim
 * spawns its rockets from airStrikeRocket.
 */
using UnityEngine;

public class ExtraItemsList : MonoBehaviour {

    public static ExtraItemsList Instance;

    public GameObject mine, smallFence, smallElectricFence, monkeyFighter, spikes,
        monkeyKamikazeAim, monkeyKamikaze, airStrikeRocket, airStrikeAim;
    public GameObject blitz, repair, napalm;

    private void Awake()
    {
        Instance = this;
    }
}
