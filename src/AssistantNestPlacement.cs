using UnityEngine;

//This class defines position of assistant in nest
public class AssistantNestPlacement : MonoBehaviour
{
    [SerializeField]
    private Transform bottomPosition;
    [SerializeField]
    private Transform topPosition;

    public Transform GetBottomPosition()
    {
        return bottomPosition;
    }

    public Transform GetTopPosition()
    {
        return topPosition;
    }

}
