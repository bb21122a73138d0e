/*
 * Tweens target from moveA to moveB over moveTime, optionally back and forth. When the points are
 * more than endPos apart, it ends the PZG_Base after a single pass. Awake defaults target and
 * moveA to this transform.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
/// 开始移动一个组件-不是实际位置
/// </summary>
public class PZG__Componnet_Move : PZG__Componnet
{
    public Transform target;         //要移动的组件
    public float endPos = -1;        //移动距离C<长度结束程序
    public Transform moveA;          //位置1
    public Transform moveB;          //位置2
    public float moveTime = 1;       //需要时间
    public Ease ease = Ease.OutSine; //缓动类型
    public bool loop;                //循环

    bool autoEnd;

    protected override void Awake()
    {
        base.Awake();

        if (!target)
        {
            target = transform;
        }

        if (!moveA)
        {
            moveA = transform;
        }
    }

    public override void ActiveStuff(GameObject obj = null)
    {
        base.ActiveStuff();

        // With moveTime zero or less, target is set to moveB at once, before the coroutine runs.
        if (moveTime <= 0)
        {
            target.position = moveB.position;
        }

        StartCoroutine(Moving());
    }

    IEnumerator Moving()
    {
        //记录当前的开始位置与目标位置
        autoEnd = false;
        // E.g. endPos 2 with points 3 apart sets autoEnd; the default -1 never does.
        if (endPos > 0 && Vector2.Distance(moveA.position, moveB.position) > endPos)
        {
            autoEnd = true;
        }

        target.position = moveA.position;

        do
        {
            target.DOMove(moveB.position, moveTime).SetEase(ease);

            yield return new WaitForSeconds(moveTime);

            // With loop on, the do-while never exits, so autoEnd acts only when loop is off.
            if (!loop) break;

            target.DOMove(moveA.position, moveTime).SetEase(ease);

            yield return new WaitForSeconds(moveTime);

        } while (loop);

        if (autoEnd)
            GetComponent<PZG_Base>().PZG_End();
    }
}
