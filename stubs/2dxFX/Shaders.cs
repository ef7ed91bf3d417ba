// Stand-in for the 2dxFX shader effects: the energy bar and the teleport fade are renderers that
// keep their value; nothing is drawn.
using UnityEngine;

public class _2dxFX_EnergyBar : MonoBehaviour
{
    public float BarProgress = 1f;
}

public class _2dxFX_NewTeleportation : MonoBehaviour
{
    public float _Fade;
}
