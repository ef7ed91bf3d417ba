/// <summary>
/// Member names must equal the item names in the save data, because UtilityManager converts
/// between the two by name.
/// </summary>
public enum ItemType
{
    NoItem,
    Blitz,
    Repair,
    Napalm,
    Mine,
    Fence,
    ElectricFence,
    MonkeyFighter,
    Kamikaze,
    AirStrike,
    Spikes
}
