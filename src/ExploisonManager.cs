/*
 * Holds explosion prefabs assigned in the scene and exposes the last awakened instance through
 * Instance.
 */
using UnityEngine;

public class ExploisonManager : MonoBehaviour
{
    public static ExploisonManager Instance;
    public GameObject exploison;
    public GameObject freezeExploison;
    public GameObject graviExploison;
    public GameObject kamikadzeExploison;
    public GameObject zombieKamiExploison;

    void Awake()
    {
        Instance = this;
    }
}
