/*
 * Shows one of four serialized intro sprites, picked at random, on this object's Image when the
 * object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenImage : MonoBehaviour
{

    [SerializeField]
    private Sprite intro0;
    [SerializeField]
    private Sprite intro1;
    [SerializeField]
    private Sprite intro2;
    [SerializeField]
    private Sprite intro3;

    void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so it returns 0 to 3 and each
        // case is equally likely.
        switch (Random.Range(0, 4))
        {
            case 0:
                GetComponent<Image>().sprite = intro0;
                break;
            case 1:
                GetComponent<Image>().sprite = intro1;
                break;
            case 2:
                GetComponent<Image>().sprite = intro2;
                break;
            case 3:
                GetComponent<Image>().sprite = intro3;
                break;
        }
    }
}
