/*
 * After `delay`, sets animName on track 0 of each listed skeleton. With autoEnd set, it ends the
 * sibling PZG_Base once any of those entries completes; unlike the looping variant, it starts even
 * when the object is inactive.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 播放一组动画，手动停
/// </summary>
public class PZG__Component_SpinePlayOne : PZG__Componnet
{
    public float delay;
    public bool autoEnd;
    public SkeletonGraphic[] skeletonArr;
    public bool forceStopBefore = true;
    public bool loop = true;

    public string animName="1";

    public override void ActiveStuff(GameObject gameObj = null)
    {
        StopAllCoroutines();

        StartCoroutine(PlayAnim());
    }

    IEnumerator PlayAnim()
    {
        yield return new WaitForSeconds(delay);
        bool finish = false;

        foreach (var skeleton in skeletonArr)
        {
            // With forceStopBefore off, a skeleton is restarted only when track 0 is empty or its
            // current entry has completed.
            if (forceStopBefore || (skeleton.AnimationState.GetCurrent(0)?.IsComplete ?? true))
            {
                var trackEntry = skeleton.AnimationState.SetAnimation(0, animName, loop);
                trackEntry.Complete += a =>
                {
                    finish = true;
                };
            }
        }

        if (autoEnd)
        {
            // The do-while waits at least one frame before checking finish.
            do
            {
                yield return null;
            } while (!finish);
            GetComponent<PZG_Base>()?.PZG_End();
        }
    }
}
