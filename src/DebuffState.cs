public enum DebuffState
{
    Poisoned,
    Freezed,
    IsOnFire
}
