/*
 * Fixed world coordinates for the ground band and its edges, plus a random ground height.
 */
using UnityEngine;


public class CoordinatesManager : MonoBehaviour
{

    public static CoordinatesManager Instance;

    public const float topCoordY = 4f;

    public const float topGroundCoordY = 1.05f;
    public const float middleGroundCoordY = -1.3f;
    public const float bottomGroundCoordY = -3.56f;
    public const float middleGroundCoordX = 0.6f;

    public const float rightGroundEdgeCoordX = 8.94f;

    private void Awake()
    {
        Instance = this;
    }

    public float RandomGroundCoordinateY(BoxCollider2D boxCollider)
    {
        // Raises the lower bound by half the collider height. For example, size.y 2 gives a range
        // of -2.56 to 1.05.
        return Random.Range(bottomGroundCoordY + boxCollider.size.y / 2, topGroundCoordY);
    }
}
