/// <summary>
/// Animation states, numbered Idle = 0 through Died = 5.
/// </summary>
public enum TestAnimState
{ 
    Idle, 
    Relax, 
    Run, 
    Attack,
    Cast,
    Died
}
