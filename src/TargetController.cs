/*
 * Answers target requests from assistant towers by scanning the registered TargetCollider areas in
 * list order and returning the first enemy that entered the last non-empty area.
 */
using System.Collections.Generic;
using UnityEngine;

//This class find proper target according to its priority
public class TargetController : MonoBehaviour
{
    public static TargetController Instance;
    
    [SerializeField]
    private List<TargetCollider> targetsColliders;

    void Awake()
    {
        Instance = this;
    }

    public GameObject FindGroundTarget()
    {
        GameObject target = null;

        for (int i = 0; i < targetsColliders.Count; i++)
        {
            if (targetsColliders[i].IsGroundTargetsEmpty())
            {
                continue;
            }

            // No break here: later non-empty colliders overwrite earlier ones, so with areas 0 and
            // 2 both occupied the result comes from area 2; null means every area is empty.
            target = targetsColliders[i].GetGroundTargets()[0];
        }

        return target;
    }

    public GameObject FindFlyingTarget()
    {
        GameObject target = null;

        for (int i = 0; i < targetsColliders.Count; i++)
        {            
            if (targetsColliders[i].IsFlyingTargetsEmpty())
            {
                continue;
            }

            target = targetsColliders[i].GetFlyingTargets()[0];
        }

        return target;
    }

    public List<TargetCollider> GetTargetColliders()
    {
        return targetsColliders;
    }

}
