/// <summary>
/// What PZG__Componnet_TwoFingers waits for.
/// </summary>
public enum TwoJudgeType
{
    Closer,     //the two fingers move together
    Farther     //the two fingers move apart
}
