/*
 * Calls a named method on functionObj through SendMessage. When none is assigned, it uses the
 * CanvasController singleton's object and keeps it for later calls.
 */
using UnityEngine;

/// <summary>
/// 调用另一个物体上的方法
/// </summary>
public class PZG__Componnet_CallFunction : PZG__Componnet
{
    public GameObject functionObj;
    public string functionName;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        if (!functionObj)
        {
            functionObj = YaSingleMono<CanvasController>.Instance.gameObject;
        }

        if (!functionObj || functionName == "")
            return;

        functionObj.SendMessage(functionName);
    }
}
