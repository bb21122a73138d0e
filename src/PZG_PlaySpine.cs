/*
 * Plays animation 2 once on this object's SkeletonGraphic when started, and ends the puzzle when
 * the animation completes.
 */
using UnityEngine;

public class PZG_PlaySpine : PZG_Base
{
    Spine.Unity.SkeletonGraphic skeletonGraphic;
    public override void PZG_Start()
    {
        skeletonGraphic = GetComponent<Spine.Unity.SkeletonGraphic>();
        // Without a skeleton the warning is logged and the state is left untouched.
        if (skeletonGraphic)
        {
            base.PZG_Start();
        }
        else
        {
            Debug.LogWarning("no spine anim");
            return;
        }
        skeletonGraphic.AnimationState.SetAnimation(0, "2", false);
        skeletonGraphic.AnimationState.Complete += delegate (Spine.TrackEntry track1)
        {
            PZG_End();
        };
    }
}
