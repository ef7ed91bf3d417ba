/*
 * Builds the visuals for the main fence and its nest from the saved fence level and exposes the
 * nest's placement component. Awake instantiates one fence prefab and one nest prefab as children
 * and only then searches the children, so GetNestPlacement has a value only after this object has
 * awoken. Instance points at the most recently awoken copy.
 */
using UnityEngine;

public class FenceAndNestRepresentation : MonoBehaviour
{
    public static FenceAndNestRepresentation Instance;

    [SerializeField] private GameObject fenceLv0;
    [SerializeField] private GameObject fenceLv1;
    [SerializeField] private GameObject fenceLv3;
    [SerializeField] private GameObject fenceLv5;

    [SerializeField] private GameObject nestLv0;
    [SerializeField] private GameObject nestLv2;
    [SerializeField] private GameObject nestLv3;
    [SerializeField] private GameObject nestLv4;
    private AssistantNestPlacement nestPlacement;
    private void Awake()
    {
        Instance = this;
        // Levels 0 to 5 map to prefabs that change on alternate steps: fences switch at 1, 3 and
        // 5, and nests switch at 2, 3 and 4. For example, level 4 shows the level-3 fence with the
        // level-4 nest. Any other value spawns nothing.
        switch (MoneyAndMainFenceManager.mainFenceLevel)
        {
            case 0:
                GameObject fLv0 = Instantiate(fenceLv0);
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // this object rather than its world placement.
                fLv0.transform.SetParent(gameObject.transform, false);
                GameObject nLv0 = Instantiate(nestLv0);
                nLv0.transform.SetParent(gameObject.transform, false);
                break;

            case 1:
                GameObject fLv1 = Instantiate(fenceLv1);
                fLv1.transform.SetParent(gameObject.transform, false);
                GameObject nLv0_1 = Instantiate(nestLv0);
                nLv0_1.transform.SetParent(gameObject.transform, false);
                break;
            case 2:
                GameObject fLv1_1 = Instantiate(fenceLv1);
                fLv1_1.transform.SetParent(gameObject.transform, false);
                GameObject nLv2 = Instantiate(nestLv2);
                nLv2.transform.SetParent(gameObject.transform, false);
                break;
            case 3:
                GameObject fLv3 = Instantiate(fenceLv3);
                fLv3.transform.SetParent(gameObject.transform, false);
                GameObject nLv3 = Instantiate(nestLv3);
                nLv3.transform.SetParent(gameObject.transform, false);
                break;
            case 4:
                GameObject fLv3_1 = Instantiate(fenceLv3);
                fLv3_1.transform.SetParent(gameObject.transform, false);
                GameObject nLv4 = Instantiate(nestLv4);
                nLv4.transform.SetParent(gameObject.transform, false);
                break;
            case 5:
                GameObject fLv5 = Instantiate(fenceLv5);
                fLv5.transform.SetParent(gameObject.transform, false);
                GameObject nLv4_1 = Instantiate(nestLv4);
                nLv4_1.transform.SetParent(gameObject.transform, false);
                break;
        }
        // GetComponentInChildren also checks this object itself and yields null when nothing
        // matches.
        nestPlacement = GetComponentInChildren<AssistantNestPlacement>();
    }
    public AssistantNestPlacement GetNestPlacement()
    {
        return nestPlacement;
    }
}
