using UnityEngine;

/// <summary>
/// Keeps at most one debuff of each kind per zombie and refreshes an existing one.
/// </summary>
public class DebuffManager : MonoBehaviour
{
    private PoisonedDebuff poisonedDebuff;
    private FreezedDebuff freezedDebuff;
    private FiredDebuff firedDebuff;
    private Zombie zombie;

    /// <summary>
    /// Must be called before any debuff is initialised, which passes this zombie on.
    /// </summary>
    public void SetZombie(Zombie zombie)
    {
        this.zombie = zombie;
    }

    public void InitializeDebuffManager(DebuffState state)
    {
        switch (state)
        {
            case DebuffState.Poisoned:
                GameObject newPoisonedDebuff = Instantiate(UtilityManager.Instance.poisonedDebuff);
                newPoisonedDebuff.transform.SetParent(gameObject.transform);
                poisonedDebuff = newPoisonedDebuff.GetComponent<PoisonedDebuff>();
                // Poison and fire last 5 s at 1 damage per second, while freeze deals 0 damage.
                poisonedDebuff.Initialize(zombie, this, 5f, 1f);
                poisonedDebuff.StartDebuff();
                break;

            case DebuffState.Freezed:
                GameObject newFreezedDebuff = Instantiate(UtilityManager.Instance.freezedDebuff);
                newFreezedDebuff.transform.SetParent(gameObject.transform);
                freezedDebuff = newFreezedDebuff.GetComponent<FreezedDebuff>();
                freezedDebuff.Initialize(zombie, this, 5f, 0f);
                freezedDebuff.StartDebuff();
                break;

            case DebuffState.IsOnFire:
                GameObject newFiredDebuff = Instantiate(UtilityManager.Instance.firedDebuff);
                newFiredDebuff.transform.SetParent(gameObject.transform);
                firedDebuff = newFiredDebuff.GetComponent<FiredDebuff>();
                firedDebuff.Initialize(zombie, this, 5f, 1f);
                firedDebuff.StartDebuff();
                break;
        }
    }

    public void CheckDebuffManager(DebuffState state)
    {
        switch (state)
        {
            case DebuffState.Poisoned:
                CheckDebuffState(poisonedDebuff, state);
                break;

            case DebuffState.Freezed:
                CheckDebuffState(freezedDebuff, state);
                break;

            case DebuffState.IsOnFire:
                CheckDebuffState(firedDebuff, state);
                break;
        }
    }

    /// <summary>
    /// Assigns to the parameter only, so the stored debuff fields are left unchanged.
    /// </summary>
    public void ClearDebuff(Debuff debuff)
    {
        debuff = null;
    }

    /// <summary>
    /// A destroyed debuff compares equal to null in Unity, so it is created anew rather than reset.
    /// </summary>
    private void CheckDebuffState(Debuff debuff, DebuffState state)
    {
        if (debuff != null)
        {
            debuff.ResetTimer();
        }
        else
        {
            InitializeDebuffManager(state);
        }
    }
}
