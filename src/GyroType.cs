/// <summary>
/// How the phone must be turned for PZG__Componnet_OnGyro.
/// </summary>
public enum GyroType
{
    Normal,         //upright
    Up2Down,        //upside down
    Left2Down       //turned onto its left side
}
