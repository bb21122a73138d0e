/*
 * After activation, copies followTarget's x and/or y onto this transform every frame through
 * zero-duration DOTween moves.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
/// <summary>
/// 开始跟随
/// </summary>
public class PZG__Componnet_Follow : PZG__Componnet
{
    public Transform followTarget;

    public bool followX;
    public bool followY;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        StartCoroutine(Following());
    }
    IEnumerator Following()
    {
        // Nothing exits this loop; it runs until this behaviour's coroutines stop.
        while (true)
        {
            yield return null;

            if (followX)
            {
                transform.DOMoveX(followTarget.position.x,0);
            }

            if (followY)
            {
                transform.DOMoveY(followTarget.position.y, 0);
            }
        }

    }
}
