/*
 * Three debuff components: only the freeze variant acts on start, halving the zombie's speed, and
 * each StopDebuff destroys the debuff's own GameObject.
 */
using UnityEngine;

public class FiredDebuff : Debuff
{
    public override void StartDebuff()
    {

    }

    protected override void StopDebuff()
    {
        Destroy(gameObject);
    }
}

public class FreezedDebuff : Debuff
{
    public override void StartDebuff()
    {
        // Doubling in StopDebuff undoes this, e.g. 20 becomes 10 and back to 20.
        zombie.SetSpeed(zombie.GetSpeed() / 2f);
    }

    protected override void StopDebuff()
    {
        zombie.SetSpeed(zombie.GetSpeed() * 2f);
        Destroy(gameObject);
    }
}

public class PoisonedDebuff : Debuff
{
    public override void StartDebuff()
    {

    }

    protected override void StopDebuff()
    {
        Destroy(gameObject);
    }
}
