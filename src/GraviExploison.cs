using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Damages every zombie its trigger touches once, then pushes them all along +x until the summed
/// push reaches graviDistance or every caught zombie is gone.
/// </summary>
public class GraviExploison : MonoBehaviour
{
    private float exploisonPower;
    private List<GameObject> zombieList;
    private float exploisonTime;
    private float exploisonTimer;
    private float distanceMeasurer;
    [SerializeField]
    private float graviDistance;
    [SerializeField]
    private float graviSpeed;

    private void Awake()
    {
        zombieList = new List<GameObject>();
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.graviExploisonSound);
    }

    private void Start()
    {
        exploisonTime = 0.0f;
        exploisonTimer = 0.0f;
        StartCoroutine(CheckCollision());
    }

    private void FixedUpdate()
    {
        int zombieListCounter = 0;
        foreach(GameObject zombie in zombieList)
        {
            if (zombie != null)
            {
                // The collider is switched off once a zombie is being pushed, which closes the
                // catch list after the first physics frames.
                if (gameObject.GetComponent<CircleCollider2D>().enabled)
                {
                    gameObject.GetComponent<CircleCollider2D>().enabled = false;
                }

                Vector3 moveDistance = new Vector3(Time.deltaTime * graviSpeed, 0.0f, 0.0f);
                zombie.transform.position += moveDistance;
                // The sum grows once per live zombie per frame, so more caught zombies end the
                // push sooner; for example, three zombies at graviSpeed 2 and 0.02 s per frame add
                // 0.12 per frame.
                distanceMeasurer += moveDistance.x;
            }
            else
            {
                zombieListCounter++;
            }
        }

        // An empty list is left to CheckCollision, so the trigger keeps its 0.2 s to catch
        // something.
        if(distanceMeasurer >= graviDistance || zombieList.Count > 0 && zombieListCounter == zombieList.Count)
        {
            Destroy(gameObject);
        }
    }

    public void SetExploisonPower(float power)
    {
        exploisonPower = power;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Zombie>() != null)
        {
            Zombie zombie = collision.gameObject.GetComponent<Zombie>();

            // Armoured zombies take a third, so 30 power deals 10.
            if (zombie.GetArmorStatus())
            {
                zombie.DecreaseHealth(exploisonPower / 3);
            }
            else
            {
                zombie.DecreaseHealth(exploisonPower);
            }
            // Duplicates are possible if a zombie enters the trigger again, and such a zombie is
            // then pushed twice per frame.
            zombieList.Add(collision.gameObject);
        }
    }

    /// <summary>
    /// Gives the trigger 0.2 s to catch something before an empty blast is removed.
    /// </summary>
    private IEnumerator CheckCollision()
    {
        yield return new WaitForSeconds(0.2f);

        if(zombieList.Count == 0)
        {
            Destroy(gameObject);
        }
    }
}
