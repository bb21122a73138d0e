/*
 * Adds Time.deltaTime on each activation and ends the PZG_Base once the total reaches countTime,
 * so it measures seconds only when activated every frame.
 */
using UnityEngine;

/// <summary>
/// 一段时间结束
/// </summary>
public class PZG__Componnet_CountEnd : PZG__Componnet
{
    public float countTime = 2;

    float countSum;
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        countSum += Time.deltaTime;

        if (countSum >= countTime)
            GetComponent<PZG_Base>().PZG_End();
    }
}
