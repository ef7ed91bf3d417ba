/// <summary>
/// A Zombie with armour enabled by the last parameter, so the weapons here deal a third of their
/// damage to it unless they pierce.
/// </summary>
public class ArmoredZombie : Zombie
{
    protected override void Start()
    {
        base.Start();
        SetZombieParameters(1.1f, 30.0f, 23.5f , 7.0f, false, false, true);
    }
}
