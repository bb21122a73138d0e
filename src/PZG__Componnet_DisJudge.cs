/*
 * Records every assigned target's position, then checks once per frame. It ends the PZG_Base when
 * each non-null target has left its recorded position.
 */
using UnityEngine;

/// <summary>
/// 判断当前是否没有运动中-》松开
/// </summary>
public class PZG__Componnet_DisJudge : PZG__Componnet
{
    public Transform[] targetArr;

    /// <summary>
    /// 将以transform来判断
    /// </summary>
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        StartCoroutine(Doing());
    }

    System.Collections.IEnumerator Doing()
    {
        var origVec3 = new System.Collections.Generic.List<Vector3>(targetArr.Length);

        for (int i = 0; i < targetArr.Length; i++)
        {
            // A zero placeholder keeps origVec3 aligned with targetArr when an entry is null.
            origVec3.Add(Vector3.zero);

            if (targetArr[i])
            {
                origVec3[i] = targetArr[i].transform.position;
            }
        }

        bool judge;
        do
        {
            yield return null;

            //判断拖动组件的位置是不是都已经改变
            judge = true;
            for (int i = 0; i < targetArr.Length; i++)
            {
                // Unity's Vector3 == treats tiny differences as equal; a target moved back to its
                // start counts as unmoved.
                if (targetArr[i] && targetArr[i].position == origVec3[i])
                {
                    judge = false;
                }
            }
        } while (!judge);

        //证明已经拖动完成
        GetComponent<PZG_Base>().PZG_End();
    }
}
