/// <summary>
/// State of a round, held in GameManager.state.
/// </summary>
public enum GameState
{
    OnStart,
    InAction,
    BetweenActions,
    Pause,
    Win,
    Lose
}
