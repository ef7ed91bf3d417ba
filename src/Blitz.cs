/*
 * A timed power-up. On Start it spends one Blitz from the inventory, puts ActiveGun into blitz
 * mode and shows BlitzTimer. It then counts down every frame, and when time runs out it undoes
 * both and destroys itself.
 */
using UnityEngine;

public class Blitz : MonoBehaviour {

    public static Blitz Instance;

    [SerializeField]
    private float blitzTime;

    private float blitzTimer;
    private int level;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    private void Start () {
		foreach(SerializableExtraItem serIt in ExtraItemsManager.actualSerializableItemList)
        {
            if(serIt.itemName == "Blitz")
            {
                if(serIt.ammount > 0)
                {
                    level = serIt.itemLevel;
                    // Each item level adds two seconds, so a base of 5 at level 3 gives 11.
                    blitzTime += 2 * level;
                    serIt.ammount--;
                    ActiveGun.Instance.SetIsBlitz(true);
                    BlitzTimer.Instance.Activate();
                    GameUIManager.Instance.UpdateItemCounter(serIt.itemName);
                    return;
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }
	}

    // Update is called once per frame
    void Update () {
        blitzTimer += Time.deltaTime;
        // The remaining time is sent to the label every frame and rounded up there for display.
        BlitzTimer.Instance.RenderTimer(blitzTime - blitzTimer);
        if(blitzTimer >= blitzTime)
        {
            ActiveGun.Instance.SetIsBlitz(false);
            BlitzTimer.Instance.Deactivate();
            Destroy(gameObject);
        }
	}
}
