// Stand-in for the 2D laser pack's renderers: they keep whether they are on, their target and
// their sort order; nothing is drawn.
using UnityEngine;

namespace TwoDLaserPack
{
    public class LineBasedLaser : MonoBehaviour
    {
        public bool laserActive = true;
        public GameObject targetGo;
        public int sortOrder;

        public void SetLaserState(bool enabledStatus) { laserActive = enabledStatus; }
    }

    public class SpriteBasedLaser : MonoBehaviour
    {
        public bool laserActive = true;

        public void SetLaserState(bool enabledStatus) { laserActive = enabledStatus; }
    }
}
