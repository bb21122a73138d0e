/*
 * Tracks a drag that begins while the left button is held. It calls OnCall on the local PZG_Base
 * once the pointer gets more than moveDis closer to dragDir than where it started.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 是否拖动了一定的距离
/// </summary>
public class PZG__Componnet_OnDrag : PZG__Componnet
{
    public Transform dragDir;
    public float moveDis = 3;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        StartCoroutine(JudgeDrag());
    }

    IEnumerator JudgeDrag()
    {
        //确保开始位置是按着不动的
        var pzg = GetComponent<PZG_Base>();

        // If the button is not down at activation, the check ends immediately.
        if (!Input.GetMouseButton(0))
        {
            yield break;
        }

        //开始按
        var origDis = Vector2.Distance(dragDir.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));

        do
        {
            yield return null;

            //松手
            if (!Input.GetMouseButton(0))
            {
                //没拖到指定地方松手 就结束
                break;
            }

            var dis = Vector2.Distance(dragDir.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));
            //在拖动物体移动
            if (origDis - dis > moveDis)
            {
                pzg.OnCall(gameObject);
                break;
            }
        } while (true);
    }
}
