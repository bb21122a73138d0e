/// <summary>
/// The states of a PZG puzzle part, and the event that makes a PZG__Componnet act.
/// Init is the default, so a new part waits for PZG_Start.
/// </summary>
public enum GameState
{
    Init,
    Start,
    End,
    Tap,
    Tap2,
    Click,
    TapThenRelease,
    OnCall,
    OnRight,
    OnWrong,
    TriggerEnter,
    TriggerStay,
    TriggerExit
}
