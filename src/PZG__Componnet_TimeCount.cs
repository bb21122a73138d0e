/*
 * When activated, waits counting seconds of scaled time, 2 by default, then ends this object's
 * PZG_Base.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PZG__Componnet_TimeCount : PZG__Componnet
{
    public float counting = 2;
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        StartCoroutine(Doing());
    }
    IEnumerator Doing()
    {
        yield return new WaitForSeconds(counting);
        GetComponent<PZG_Base>().PZG_End();
    }
}
