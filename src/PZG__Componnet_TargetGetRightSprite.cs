/*
 * After each mouse button release while active, checks whether the target images show the expected
 * sprites and, if so, fires OnRight on this object's PZG_Base. The expected sprites are copied
 * from rightSprites once, in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PZG__Componnet_TargetGetRightSprite : PZG__Componnet
{
    public bool withOrder;
    public Image[] targetImgs;
    List<Sprite> rightSpriteArr = new List<Sprite>();
    public Image[] rightSprites;
    void Start()
    {
        foreach(var r in rightSprites)
        {
            rightSpriteArr.Add(r.sprite);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(!active)
        {
            return;
        }
        if(Input.GetMouseButtonUp(0))
        {
            StartCoroutine(Doing());
        }
    }
    IEnumerator Doing()
    {
        // Waiting one frame lets sprite changes made later in the release frame be seen.
        yield return null;
        bool allRight = true;
        List<Sprite> sprites = new List<Sprite>();
        foreach(var t in targetImgs)
        {
            sprites.Add(t.sprite);
        }
        for(int i=0;i< rightSpriteArr.Count; i++)
        {
            // Unordered mode only needs each expected sprite somewhere among the targets, so
            // expected sprites A, A pass against targets A, B.
            if(!withOrder)
            {
                Sprite rS = rightSpriteArr[i];
                if (sprites.Contains(rS))
                {
                    continue;
                }
                else
                {
                    allRight = false;
                    break;
                }
            }
            else
            {
                if (sprites[i] != rightSpriteArr[i])
                {
                    allRight = false;
                    break;
                }
            }
        }
        // With no expected sprites the loop never runs, and every release counts as right.
        if (allRight)
        {
            GetComponent<PZG_Base>().OnRight();
        }
    }
}
