/*
 * Collects clicked objects in the PZG_Base's storeObjs and, once two are held, compares their
 * ItemCompare values and reports OnRight or OnWrong. Invalid picks are dropped so a later click
 * can complete the pair. 0.6 seconds after each judged pair, JudgeWin ends the puzzle when no
 * ItemCompare remains under the parent.
 */
using UnityEngine;

/// <summary>
/// 点击两次比较类型
/// </summary>
public class PZG__Componnet_CompareTwo : PZG__Componnet
{
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        if (!gameObj)
            return;

        var pzg = GetComponent<PZG_Base>();

        if (pzg.storeObjs == null)
            pzg.storeObjs = new System.Collections.Generic.List<GameObject>();

        pzg.storeObjs.Add(gameObj);

        if (pzg.storeObjs.Count == 1)
        {
            return;
        }

        //开始判断两个物体组件是否相同
        var item1 = pzg.storeObjs[0].GetComponent<ItemCompare>();
        var item2 = pzg.storeObjs[1].GetComponent<ItemCompare>();

        //如果相同
        if (item1 == item2)
        {
            pzg.storeObjs.RemoveAt(1);
            return;
        }

        // Entries without ItemCompare are removed, index 1 before index 0 so that indices stay
        // valid.
        if (!item1 || !item2)
        {
            //只要不为1
            if (!item2)
                pzg.storeObjs.RemoveAt(1);
            if (!item1)
                pzg.storeObjs.RemoveAt(0);

            return;
        }

        var c1 = item1.compare;
        var c2 = item2.compare;

        if (c1 == c2)
        {
            print("right");
            pzg.OnRight();
        }
        else
        {
            print("wrong");
            pzg.OnWrong();
        }

        // The list is cleared after every judged pair, right or wrong.
        pzg.storeObjs.Clear();

        Invoke("JudgeWin", .6f);
    }

    void JudgeWin()
    {
        var temp = transform.parent.GetComponentsInChildren<ItemCompare>();
        if (temp.Length == 0)
        {
            GetComponent<PZG_Base>().PZG_End();
        }
    }
}
