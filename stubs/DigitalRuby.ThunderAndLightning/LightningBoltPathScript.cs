// Stand-in for the lightning plug-in's path renderer: it keeps the points of its bolt; nothing is
// drawn.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    public class LightningBoltPathScript : MonoBehaviour
    {
        public List<GameObject> LightningPath = new List<GameObject>();
    }
}
