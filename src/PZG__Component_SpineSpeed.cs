/*
 * Each activation moves the timeScale of the listed skeletons from startScale toward finishscale
 * by addScale, clamping at the target and ending the PZG_Base once it is reached.
 */
using UnityEngine;
using Spine.Unity;

public class PZG__Component_SpineSpeed : PZG__Componnet
{
    public float startScale = 0.2f;
    public float addScale = 0.201f;
    public float finishscale = 1f;
    public SkeletonGraphic[] skeletonArr;

    float curScale;

    int sign = 1;
    void Start()
    {
        // sign picks the clamping side; e.g. 0.2 to 1 with step 0.201 gives 0.401, 0.602, 0.803,
        // then clamps 1.004 to 1.
        if (startScale > finishscale)
            sign = -1;

        curScale = startScale;
        SetScale(curScale);
    }

    public override void ActiveStuff(GameObject gameObj = null)
    {
       
        curScale += addScale;

        if (sign > 0)
        {
            curScale = Mathf.Min(curScale, finishscale);
        }
        else
        {
            curScale = Mathf.Max(curScale, finishscale);
        }
        SetScale(curScale);

        // A value within 0.01 of finishscale counts as reached.
        if (curScale > finishscale - 0.01f && curScale < finishscale + 0.01f)
        {
            GetComponent<PZG_Base>().PZG_End();
        }
    }

    private void SetScale(float scale)
    {
        foreach (var skeleton in skeletonArr)
        {
            skeleton.timeScale = scale;
        }
    }
}
