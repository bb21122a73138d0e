/*
 * Component whose activation forwards to the base ActiveStuff without passing on the given object.
 */
using UnityEngine;

public class PZG__Componnet_Tap : PZG__Componnet
{
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
    }
    public void OnTap() { }
}
