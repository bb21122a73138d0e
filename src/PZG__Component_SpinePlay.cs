/*
 * After waiting `delay`, starts animations on track 0 of each listed SkeletonGraphic. When autoEnd
 * is set, it then waits for a completion signal before ending the PZG_Base on the same object.
 * ActiveStuff first stops any running coroutine, so a repeat activation restarts the sequence
 * rather than stacking it.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 播放一组动画并且重复播放，随后手动停止
/// </summary>
public class PZG__Component_SpinePlay : PZG__Componnet
{
    public float delay;
    public bool autoEnd;
    public SkeletonGraphic[] skeletonArr;
    public bool forceStopBefore = true;
    public bool endAnim = true;
    public bool loop = true;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        StopAllCoroutines();

        if (gameObject.activeSelf)
        {
            StartCoroutine(PlayAnim());
        }
    }

    IEnumerator PlayAnim()
    {
        yield return new WaitForSeconds(delay);
        bool finish = false;

        var count = 0;
        foreach (var skeleton in skeletonArr)
        {
            // A skeleton is skipped only when forceStopBefore is false and track 0 has no current
            // entry.
            if (forceStopBefore || skeleton.AnimationState.GetCurrent(0) != null)
            {
                if (endAnim)
                {
                    skeleton.AnimationState.SetAnimation(0, "2", false);
                    skeleton.AnimationState.Complete += a =>
                    {
                        // count is shared by every skeleton's Complete handler, so only the first
                        // completion across the whole array sets finish and queues animation "3".
                        if (++count <= 1)
                        {
                            finish = true;
                            skeleton.AnimationState.AddAnimation(0, "3", loop, 0);
                        }
                    };
                }
                else
                    skeleton.AnimationState.SetAnimation(0, "1", loop);
            }
        }

        if (autoEnd)
        {
            // finish is set only inside a Complete handler; with endAnim off no handler is added,
            // so this wait does not end.
            while (true)
            {
                if (finish)
                    break;
                yield return null;
            }
            GetComponent<PZG_Base>()?.PZG_End();
        }
    }
}
