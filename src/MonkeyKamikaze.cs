/*
 * A single kamikaze flyer. Initialize sets its start 3 units left of the target at height 7.05.
 * FixedUpdate moves it to the target, spawns the kamikaze explosion there with the stored power
 * and level scaling, then removes it. Unlike the rocket, it is not rotated toward the target.
 */
using UnityEngine;

public class MonkeyKamikaze : MonoBehaviour
{
    private Vector3 target;
    [SerializeField] private float speed;
    private float exploisonPower;
    private int level;

    public void Initialize(Vector3 target)
    {
        transform.position = new Vector3(target.x - 3, 7.05f, 0f);
        this.target = target;
    }
    public void SetExploisonPower(int level)
    {
        // Power grows by 1.5 per level from 15, so level 2 gives 18.
        this.exploisonPower = 15f + 1.5f * level;
        this.level = level;
    }

    void FixedUpdate()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position.x >= target.x)
        {
            GameObject exploison = Instantiate(ExploisonManager.Instance.kamikadzeExploison, transform.position, Quaternion.identity);
            exploison.GetComponent<Exploison>().SetExploisonPower(exploisonPower);
            // The level scaling matches the other explosives: plus 10% per level.
            float exploisonScaleX = exploison.transform.localScale.x + exploison.transform.localScale.x * 0.1f * level;
            float exploisonScaleY = exploison.transform.localScale.y + exploison.transform.localScale.y * 0.1f * level;
            exploison.transform.localScale = new Vector3(exploisonScaleX, exploisonScaleY, exploison.transform.localScale.z);
            Destroy(gameObject);
        }
    }
}
