/*
 * A carrier that enters at a random height, either from x 15 heading left or from x −10 heading
 * right, and weaves up and down as it flies. It drops one AirBonus when any trigger touches it.
 */
using UnityEngine;

public class SineFlyingBonusCarrier : MonoBehaviour {

    [SerializeField]
    private float frequency = 20f;
    [SerializeField]
    private float magnitude = 0.5f;
    [SerializeField]
    private float moveSpeed = 5f;
    [SerializeField]
    private GameObject bonusPrefab;

    private float timeFromStart;
    private Vector3 initialPoint;
    private Vector3 directionVector;

    private bool bonusSpawned;

    private void Awake()
    {
        int posIndex = Random.Range(0, 2);
        if (posIndex == 0)
        {
            // The float overload includes both ends, so the start height is anywhere in [−1, 4].
            initialPoint = new Vector3(15, Random.Range(-1f, 4f), 0);
            transform.position = initialPoint;
            directionVector = -transform.right;
        }
        else
        {
            initialPoint = new Vector3(-10, Random.Range(-1f, 4f), 0);
            transform.position = initialPoint;
            directionVector = transform.right;
            // Only the carrier moving right has its sprite mirrored.
            GetComponentInChildren<SpriteRenderer>().flipX = true;
        }
    }

    private void FixedUpdate()
    {
        transform.position += directionVector * Time.deltaTime * moveSpeed;
        // The wave term is added every step without deltaTime, so each step moves the carrier up
        // or down by as much as magnitude, 0.5 by default.
        transform.position += Mathf.Sin(Time.time * frequency) * magnitude * transform.up;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!bonusSpawned)
        {
            GameObject bonus = Instantiate(bonusPrefab);
            bonus.GetComponent<AirBonus>().SetPosition(transform.position);
            bonusSpawned = true;
            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.bonusDestroyed);
        }
        Destroy(gameObject);
    }


}
