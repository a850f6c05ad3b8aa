/// <summary>
/// Battle outcomes: WIN = 0, LOSE = 1, DRAW = 2.
/// </summary>
public enum ResultBattle
{
    WIN = 0,
    LOSE,
    DRAW
}
