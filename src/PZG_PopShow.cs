/*
 * Fades showImg in and back out whenever this object is pressed while running, with only one
 * showing at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PZG_PopShow : PZG_Base
{
    public Image showImg;
    bool showing;
    public override void OnPointerDown(PointerEventData eventData)
    {
        // The base press handling runs first, so a right-button press also pops the image.
        base.OnPointerDown(eventData);
        if(gameState != GameState.Start)
        {
            return;
        }
        StartCoroutine(PopShow());
    }   
    public IEnumerator PopShow()
    {
        if(showing)
        {
            yield break;
        }
        showing = true;
        showImg.DOFade(1, 0.6f);
        // Measured from the start of the fade-in: 0.6 s of fading, about 0.9 s fully shown, then
        // 0.3 s fading out.
        yield return new WaitForSeconds(1.5f);
        showImg.DOFade(0, 0.3f);
        yield return new WaitForSeconds(0.3f);
        showing = false;
    }
    public override void PZG_Start()
    {
        base.PZG_Start();
    }
}
