/*
 * Counts activations down from actCount and ends the PZG_Base at zero; with the default 2, the
 * second call ends it.
 */
using UnityEngine;

/// <summary>
/// 用于组合操作
/// </summary>
public class PZG__Componnet_ActCountEnd : PZG__Componnet
{
    public int actCount = 2;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        actCount--;

        if (actCount <= 0)
        {
            GetComponent<PZG_Base>().PZG_End();
        }
    }
}
