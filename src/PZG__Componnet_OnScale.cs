/*
 * Watches a two-finger pinch already in progress at activation. It calls OnCall on the local
 * PZG_Base once the world distance between the touches changes by more than 0.5 in the direction
 * set by moveFar.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 是否双指缩放了一定的距离
/// </summary>
public class PZG__Componnet_OnScale : PZG__Componnet
{
    public bool moveFar=true;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        StartCoroutine(JudgeScale());
    }

    IEnumerator JudgeScale()
    {
        //确保开始位置是按着不动的
        var pzg = GetComponent<PZG_Base>();

        // Fewer than two touches at activation, or lifting a finger later, ends the check without
        // a call.
        if (Input.touchCount<2)
        {
            yield break;
        }

        //开始按
        var origDis = Vector2.Distance(Camera.main.ScreenToWorldPoint(Input.touches[0].position), Camera.main.ScreenToWorldPoint(Input.touches[1].position));

        do
        {
            yield return null;

            //松手
            if (Input.touchCount<2)
            {
                break;
            }

            var dis = Vector2.Distance(Camera.main.ScreenToWorldPoint(Input.touches[0].position), Camera.main.ScreenToWorldPoint(Input.touches[1].position));
            //在拖动物体移动
            if (Mathf.Abs(origDis - dis) > 0.5f)
            {
                if (dis > origDis)
                {
                    if (moveFar)
                    {
                        pzg.OnCall(gameObject);
                        break;
                    }
                }
                else
                {
                    if (!moveFar)
                    {
                        pzg.OnCall(gameObject);
                        break;
                    }
                }
            }
        } while (true);
    }
}
