/*
 * Calls PZG_Start on every PZG_Base in startPZG_Arr, in array order, on each activation.
 */
using UnityEngine;
/// <summary>
/// 开始一个pzg
/// </summary>
public class PZG__Component_StartPZG : PZG__Componnet
{
    public PZG_Base[] startPZG_Arr;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        foreach (var item in startPZG_Arr)
        {
            item.PZG_Start();
        }
    }
}
