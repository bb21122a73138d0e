using UnityEngine;

/// <summary>
/// An item that PZG__Componnet_CompareTwo matches with another by their compare objects.
/// </summary>
public class ItemCompare : MonoBehaviour
{
    public Object compare;
}
