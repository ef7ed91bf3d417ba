/// <summary>
/// Member names must equal the assistant names in the save data, because UtilityManager converts
/// between the two by name.
/// </summary>
public enum AssistantType
{
    NoAssistant,
    Shmeiser,
    Freeze,
    Grenade,
    AntiAir
}
