/// <summary>
/// A part that acts when its item is used (the "OnUse" message).
/// </summary>
public interface IPZG_OnUse
{
    void OnUse();
}
