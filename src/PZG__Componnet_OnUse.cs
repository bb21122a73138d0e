/*
 * Sends an "OnUse" message to onUseObj on each activation.
 */
using UnityEngine;

/// <summary>
/// 当该物体中的椰子被使用的时候
/// </summary>
public class PZG__Componnet_OnUse : PZG__Componnet
{
    public GameObject onUseObj;
    public override void ActiveStuff(GameObject obj = null)
    {
        base.ActiveStuff();

        onUseObj.SendMessage("OnUse");
    }
}
