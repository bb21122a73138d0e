/// <summary>
/// A tap part whose item is found and moved to the item bar (see PZG__Componnet_Find).
/// </summary>
public class PZG_TapFind : PZG_Tap
{
}
