/*
 * Advances selfImg's sprite through a sequence as the pointer travels. Each activation adds the
 * world distance moved since the previous one, and stayDis is split evenly across the sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PZG__Componnet_ChangeImgArr : PZG__Componnet
{
    public float stayDis=100;
    public Image selfImg;
    public Image[] changeImgArr;

    float addDis;
    Vector3? lastPos;
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        List<Image> temp =new List<Image>(changeImgArr);
        temp.Insert(0, selfImg);

        var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (!lastPos.HasValue)
        {
            lastPos = mousePos;
        }

        addDis += Vector2.Distance(mousePos,lastPos.Value);
        lastPos = mousePos;

        float stay = 0;
        // E.g. stayDis 100 with selfImg plus three images gives 25 per slot; after 60 units, stay
        // first reaches 75 at index 2, so that sprite is shown.
        var itemStay = stayDis / temp.Count;
        for (int i = 0; i < temp.Count; i++)
        {
            stay += itemStay;

            if (stay >= addDis || i == temp.Count - 1)
            {
                selfImg.sprite = temp[i].sprite;
                break;
            }
        }

        // Reaching the last sprite, compared by reference, ends the PZG_Base.
        if (selfImg.sprite == temp[temp.Count-1].sprite)
        {
            print("end");
            GetComponent<PZG_Base>().PZG_End();
        }
    }
}
