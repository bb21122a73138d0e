/*
 * When activated, applies the named skin to a SkeletonGraphic, which is looked up on this object
 * if it is unassigned.
 */
using UnityEngine;
using Spine.Unity;
public class PZG__Componnet_SpineSkin : PZG__Componnet
{
    public string skinName;

    public SkeletonGraphic skeleton;
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        if (!skeleton)
        {
            skeleton = GetComponent<SkeletonGraphic>();
        }
        print(skinName);
        skeleton.Skeleton.SetSkin(skinName);
        // Resetting the slots makes the new skin's attachments show, and LateUpdate redraws the
        // mesh now instead of on the next frame.
        skeleton.Skeleton.SetSlotsToSetupPose();
        skeleton.LateUpdate();
    }

}
