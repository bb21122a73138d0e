/// <summary>
/// A PZG part played by tapping.
/// </summary>
public class PZG_Tap : PZG_Base
{
}
