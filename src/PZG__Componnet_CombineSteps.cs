/*
 * Pairs images from two parallel lists. When a dragged image from one list overlaps its partner at
 * the same index in the other, both are hidden and the result at that index is enabled at the
 * dragged image's position. The PZG_Base is then told OnRight. Start snapshots the sprites, and
 * matching is by sprite reference.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 两个组合
/// </summary>
public class PZG__Componnet_CombineSteps : PZG__Componnet
{
    public List<Image> combines1;//图片
    public List<Image> combines2;//图片
    public List<Image> results;  //图片

    List<Sprite> combineSprits1;
    List<Sprite> combineSprits2;

    void Start()
    {
        //获得id
        combineSprits1 = new List<Sprite>();
        // Sprites are captured once here, so later index lookups follow the sprites as they were
        // at Start.
        foreach (var temp in combines1)
        {
            combineSprits1.Add(temp.sprite);
        }

        combineSprits2 = new List<Sprite>();
        foreach (var temp in combines2)
        {
            combineSprits2.Add(temp.sprite);
        }
    }

    public override void ActiveStuff(GameObject gameObj = null)
    {
        // The dragged object needs both an Image and a Collider2D; otherwise nothing happens.
        if (!gameObj)
            return;

        var img = gameObj.GetComponent<Image>();

        if (!img)
            return;

        var col = gameObj.GetComponent<Collider2D>();
        if (!col)
            return;

        //1.看是否拖动的图片在组里面
        int index = -1;
        var otherGroup = new List<Image>();
        // If a sprite is in both lists, list 1 wins; IndexOf gives its first position.
        if (combineSprits1.Contains(img.sprite))
        {
            otherGroup = combines2;
            index = combineSprits1.IndexOf(img.sprite);
        }

        else if (combineSprits2.Contains(img.sprite))
        {
            otherGroup = combines1;
            index = combineSprits2.IndexOf(img.sprite);
        }

        if (index < 0)
            return;

        // The partner is read from the other list's Image now, so its current sprite is what must
        // be overlapped.
        var id = otherGroup[index].sprite;

        // A default filter with useTriggers on collects all overlapping colliders, including
        // triggers.
        ContactFilter2D contactFilter2D = new ContactFilter2D();
        contactFilter2D.useTriggers = true;

        var list = new List<Collider2D>();

        col.OverlapCollider(contactFilter2D, list);

        foreach (var temp in list)
        {
            var tempImg = temp.GetComponent<Image>();

            if (tempImg)
            {
                //如果和这个相子相同
                if (tempImg.sprite == id)
                {
                    //互相抵消
                    temp.gameObject.SetActive(false);
                    img.gameObject.SetActive(false);

                    //产出
                    results[index].enabled = true;
                    // results shares indices with the two input lists.
                    results[index].transform.position = img.transform.position;

                    GetComponent<PZG_Base>().OnRight();
                }
            }
        }
    }
}
