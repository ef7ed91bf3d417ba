/*
 * Drives one air-strike rocket. Initialize places it up and to the left of a target point and
 * turns it toward that point. FixedUpdate flies it straight in; once it reaches the target's x, it
 * spawns an explosion scaled by the level stored through SetExploisonPower and removes itself.
 * SetExploisonPower must run before arrival, or the level stays 0 and the explosion keeps the
 * prefab's size.
 */
using UnityEngine;

public class AirStrikeRocket : MonoBehaviour
{
    private Vector3 target;
    [SerializeField] private float speed;
    private float exploisonPower;
    private int level;

    public void Initialize(Vector3 target)
    {
        // The start is fixed at 3 units left of the target and height 7.05; for target (5, 1) the
        // rocket starts at (2, 7.05).
        transform.position = new Vector3(target.x - 3, 7.05f, 0f);
        this.target = target;
        Vector3 direction = target - transform.position;
        // In that example the direction is (3, -6.05), which gives about -63.6 degrees, so the
        // rocket points down and to the right toward the target.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, transform.forward);
    }
    public void SetExploisonPower(int level)
    {
        this.exploisonPower = 20f + 2 * level;
        this.level = level;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. MoveTowards never overshoots,
        // so the x test below first becomes true on arrival.
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position.x >= target.x)
        {
            GameObject exploison = Instantiate(ExploisonManager.Instance.exploison, transform.position, Quaternion.identity);
            exploison.GetComponent<Exploison>().SetExploisonPower(12.0f);
            // Each level adds 10% of the prefab's scale: level 3 gives 1.3 times the width and
            // height, with depth unchanged.
            float exploisonScaleX = exploison.transform.localScale.x + exploison.transform.localScale.x * 0.1f * level;
            float exploisonScaleY = exploison.transform.localScale.y + exploison.transform.localScale.y * 0.1f * level;
            exploison.transform.localScale = new Vector3(exploisonScaleX, exploisonScaleY, exploison.transform.localScale.z);
            Destroy(gameObject);
        } 
    }
}
