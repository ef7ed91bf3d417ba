public enum ScreenType
{
    Shop,
    Equip,
    Map
}
