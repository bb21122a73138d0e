/*
 * Gathers the ItemCompare objects below this one and reorders them with Shuffle. It then deals
 * sprites to them in pairs, so both items of a pair share one compare value and one shown sprite.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 记忆模块设置
/// </summary>
public class PZG__Componnet_RememberSetUp : PZG__Componnet
{
    public Sprite[] sprites;
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        var itemArr = new List<ItemCompare>();

        GetComponentsInChildren(itemArr);

        if (itemArr.Count % 2 == 1)
        {
            Debug.LogWarning("数量不对称");
        }

        itemArr.Shuffle();
        var spriteIndex = 0;

        // E.g. six items and two sprites give pairs using sprites 0, 1, 0; an odd leftover item
        // gets nothing.
        for (int i = 0; i + 1 < itemArr.Count; i+=2)
        {
            SetCompare(itemArr[i], sprites[spriteIndex]);
            SetCompare(itemArr[i+1], sprites[spriteIndex]);

            if (++spriteIndex >= sprites.Length)
                spriteIndex = 0;
        }
    }

    void SetCompare(ItemCompare itemCompare, Object compare)
    {
        itemCompare.compare = compare;

        // The sprite is shown on the Image of the first child's first child, which must exist.
        itemCompare.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = (Sprite)compare;
    }
}
