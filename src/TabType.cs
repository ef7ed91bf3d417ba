/// <summary>
/// Member names must equal the strings passed to EquipmentUIManager.ChangeTab, which parses them.
/// </summary>
public enum TabType
{
    Guns,
    Items,
    Assistants,
    MainBarrier
}
