/*
 * Hit spark that removes itself 0.15 seconds after it appears.
 */
using UnityEngine;

public class BulletSpark : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 0.15f);
    }
}
