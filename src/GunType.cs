/// <summary>
/// Member names must equal the gun names in the save data, because UtilityManager converts
/// between the two by name.
/// </summary>
public enum GunType
{
    NoWeapon,
    Magnum,
    Shotgun,
    AK47,
    Bazooka,
    SniperRifle,
    ATRifle,
    Flamethrower,
    FreezingGun,
    Laser,
    Tesla,
    GraviGun,
    Maxim
}
