/*
 * Calls OnCall on the local PZG_Base only when the passed object is onCallObj; a null argument
 * just marks the component active.
 */
using UnityEngine;

/// <summary>
/// 呼叫监听者模块
/// </summary>
public class PZG__Componnet_OnRightGameObj : PZG__Componnet
{
    public GameObject onCallObj;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff(gameObj);

        if (gameObj == null)
        {
            return;
        }

        if (gameObj == onCallObj)
        {
            GetComponent<PZG_Base>().OnCall(gameObject);
        }
    }
}
