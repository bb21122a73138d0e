/*
 * When activated, exchanges sprites with the first overlapping object whose
 * PZG__Componnet_SwapSprite has the same swapType, then fires OnCall on this object's PZG_Base
 * with this GameObject. The collider and image are cached in Start and are used for both sides of
 * the swap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PZG__Componnet_SwapSprite : PZG__Componnet
{
    public int swapType;

    [HideInInspector]
    public Collider2D myCol;
    [HideInInspector]
    public Image myImg;

    void Start()
    {
        myCol = GetComponent<Collider2D>();
        myImg = GetComponent<Image>();
    }
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        ContactFilter2D filter = new ContactFilter2D();
        filter.useTriggers = true;
        List<Collider2D> cols = new List<Collider2D>();
        // Collects every collider touching myCol, triggers included, as swap candidates.
        Physics2D.OverlapCollider(myCol, filter, cols);
        foreach (var col in cols)
        {
            int hits = myCol.OverlapCollider(filter, new Collider2D[] { col });
            if (hits > 0)
            {
                PZG__Componnet_SwapSprite otherSwapSprite = col.GetComponent<PZG__Componnet_SwapSprite>();
                if (otherSwapSprite == null)
                {
                    continue;
                }
                if (swapType != otherSwapSprite.swapType)
                {
                    continue;
                }
                Image mImg = myImg;
                Image oImg = otherSwapSprite.myImg;
                Sprite sp = mImg.sprite;
                mImg.sprite = oImg.sprite;
                oImg.sprite = sp;
                GetComponent<PZG_Base>().OnCall(gameObject);
                // Only one partner is swapped per activation.
                return;
            }
        }
    }
}
