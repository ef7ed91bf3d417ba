public enum ZombieState
{
    Moving,
    Attacking,
    Dying,
    Jumping,
    Teleporting
}
