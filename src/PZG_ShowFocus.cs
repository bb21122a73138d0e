/*
 * Plays a focus intro when started. The character animation runs, a focus circle grows,
 * PZG_PopShow shows its image, then the circle expands and fades and the puzzle ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class PZG_ShowFocus : PZG_Base
{
    public Transform focusCircle;
    public PZG_PopShow popShow;
    public Spine.Unity.SkeletonGraphic skeletonGraphic;
    private Renderer focusRend;
    public override void PZG_Start()
    {
        base.PZG_Start();
        focusRend = focusCircle.GetComponentInChildren<Renderer>();
        // Stopping earlier coroutines lets a restart replay the sequence from the beginning.
        StopAllCoroutines();
        StartCoroutine(FadeFocusCircle());
    }
    IEnumerator FadeFocusCircle()
    {
        focusRend.material.DOFade(1, 0);
        skeletonGraphic.AnimationState.ClearTracks();
        skeletonGraphic.AnimationState.SetAnimation(0, "1_1", false);
        // This handler is added on every run and switches to the looping animation 1 after the
        // intro 1_1 completes.
        skeletonGraphic.AnimationState.Complete += delegate (Spine.TrackEntry track)
        {
            skeletonGraphic.AnimationState.SetAnimation(0, "1", true);
        };
        yield return new WaitForSeconds(1.5f);
        focusCircle.DOScale(3, 1);
        yield return new WaitForSeconds(1);
        StartCoroutine(popShow.PopShow());
        yield return new WaitForSeconds(2);
        focusCircle.DOScale(20, 2);
        focusRend.material.DOFade(0, 0.6f);
        // PZG_End is called 4.5 s after the start, without waiting for the final scale and fade
        // tweens.
        PZG_End();
    }
}
