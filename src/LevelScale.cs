/*
 * Holds the ordered Image segments of an upgrade level bar, one per level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelScale : MonoBehaviour
{

   public List<Image> scaleParts;

}
