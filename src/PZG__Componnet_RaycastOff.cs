/*
 * Turns raycastTarget off on each listed Image, and on an Image on its first child if present, so
 * they stop taking UI pointer hits.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 关闭射线
/// </summary>
public class PZG__Componnet_RaycastOff : PZG__Componnet
{
    public Image[] targets;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        
        foreach (var temp in targets)
        {
            temp.raycastTarget = false;

            // Only child 0 is checked; other children keep their setting.
            if (temp.transform.childCount > 0)
            {
                var childImg = temp.transform.GetChild(0).GetComponent<Image>();
                if (childImg)
                {
                    childImg.raycastTarget = false;
                }
            }
        }
    }
}
