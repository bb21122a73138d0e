/*
 * On activation, runs the base ActiveStuff and starts the Judging coroutine, which finishes on its
 * first step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PZG__Componnet_TwoFingers : PZG__Componnet
{
    public float autoEndDistance = -1;
    public TwoJudgeType judgeType;
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        StartCoroutine(Judging());
    }

    IEnumerator Judging()
    {
        yield break;
    }
}
