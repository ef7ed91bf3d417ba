/*
 * A UI text that pops out of a zombie's world position, flies on a parabola to a random point up
 * to 2 units to either side, fades out and is destroyed after destroyTime. One of the two
 * Initialize methods must run before the first Update. They set the start and target points and
 * the RectTransforms that every placement uses. Each frame converts the world-space point on the
 * arc into canvas-local coordinates.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardText : MonoBehaviour
{
    public float destroyTime;

    private float flyDuration;
    private bool isAppeared;
    private Vector3 initialVelocity;
    private Vector3 initialPosition;
    private Vector3 targetPosition;
    private float timer;
    private Vector2 uiOffset;
    private RectTransform rectTransform;
    RectTransform canvasRectTransform;


    private void Start()
    {
        Destroy(gameObject, destroyTime);

        // Set here, before the first Update, which derives the launch velocity from it.
        flyDuration = Random.Range(1.5f, 2.5f);
    }

    private void Update()
    {
        timer += Time.deltaTime;

        //Alpha value of text goes down, until it becomes 0 after about 2 seconds.
        float newAlpha = GetComponent<Text>().color.a;
        newAlpha -= Time.deltaTime * 0.5f;
        Color currentTextColor = GetComponent<Text>().color;
        GetComponent<Text>().color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, newAlpha);

        if (!isAppeared)
        {
            float initialVelocityX = (targetPosition.x - initialPosition.x) / flyDuration;
            // The target is at the same height as the start, so vertical speed is 5 * T and the
            // text peaks at T / 2; e.g. T = 2 gives speed 10 and a rise of 5 at t = 1.
            float initialVelocityY = (targetPosition.y + 5 * flyDuration * flyDuration - initialPosition.y) / flyDuration;

            initialVelocity = new Vector3(initialVelocityX, initialVelocityY, 0);

            isAppeared = true;
        }
        //Text moving equality Location = initialLocation + v* t - a * t^2.
        float currentPositionX = initialPosition.x + initialVelocity.x * timer;
        float currentPositionY = initialPosition.y + initialVelocity.y * timer - 5 * timer * timer;

        MoveUIToScreenPosition(new Vector3(currentPositionX, currentPositionY, 0));
    }

    public void InitializeRewardText(GameObject zombie, int reward)
    {
        SetInitialPosition(zombie);
        SetTargetPosition();
        SetReward(reward);
    }

    public void InitializeSuperKillText(Vector3 zombiePosition)
    {
        SetInitialPosition(zombiePosition);
        SetTargetPosition();
        SetKillText();
    }

    private void SetInitialPosition(GameObject zombie)
    {
        initialPosition = new Vector3(zombie.transform.position.x, zombie.transform.position.y, 0);
        rectTransform = GetComponent<RectTransform>();
        canvasRectTransform = UtilityManager.canvas.GetComponent<RectTransform>();
        uiOffset = new Vector2(canvasRectTransform.sizeDelta.x / 2f, canvasRectTransform.sizeDelta.y / 2f);
        // Parenting keeps the world position, which MoveUIToScreenPosition then overwrites with
        // canvas-local coordinates.
        transform.SetParent(UtilityManager.canvas.transform, true);
        MoveUIToScreenPosition(initialPosition);
    }

    private void SetInitialPosition(Vector3 zombiePosition)
    {
        initialPosition = new Vector3(zombiePosition.x, zombiePosition.y, 0);
        rectTransform = GetComponent<RectTransform>();
        canvasRectTransform = UtilityManager.canvas.GetComponent<RectTransform>();
        uiOffset = new Vector2(canvasRectTransform.sizeDelta.x / 2f, canvasRectTransform.sizeDelta.y / 2f);
        transform.SetParent(UtilityManager.canvas.transform, true);
        MoveUIToScreenPosition(initialPosition);
    }

    private void SetTargetPosition()
    {
        float randomOffset = Random.Range(-2f, 2f);
        // Only x is offset, by up to 2 either way; z stays 0 from the start point.
        targetPosition = new Vector3(initialPosition.x + randomOffset, initialPosition.y, initialPosition.z);
    }

    private void SetReward(int reward)
    {
        GetComponent<Text>().text = reward.ToString();
    }

    private void SetKillText()
    {
        GetComponent<Text>().text = "SUPER KILL X 1.5";
    }

    private void MoveUIToScreenPosition(Vector3 worldPosition)
    {
        //convert a point in world space to viewport space and this value between 0 and 1 for programmer.
        //and convert to body space.
        Vector2 viewportPoint = Camera.main.WorldToViewportPoint(worldPosition);

        Vector2 viewportOfUI = new Vector2(viewportPoint.x * canvasRectTransform.sizeDelta.x, viewportPoint.y * canvasRectTransform.sizeDelta.y);

        // Subtracting half the canvas size shifts the origin; e.g. on a 1920 by 1080 canvas,
        // viewport point (0.5, 0.5) becomes (0, 0).
        rectTransform.localPosition = viewportOfUI - uiOffset;
    }
}
