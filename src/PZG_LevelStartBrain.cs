/*
 * Find-the-object level: tapping an image whose sprite matches toFindImg plays a found effect,
 * flies the target into the canvas icon and ends the level, which shows the win through
 * PZG_LevelStart. Each tapped image stops taking raycasts whether or not it matched, so it cannot
 * be tapped twice. The sequence drives a shared glow skeleton, sounds and a win panel from the
 * canvas and sound singletons, and the panel is enabled only for the length of the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class PZG_LevelStartBrain : PZG_LevelStart
{
    public Image toFindImg;
    public CanvasGroup toHide;
    public override void OnTapCallBack(GameObject obj)
    {
        base.OnTapCallBack(obj);
        if(!obj)
        {
            return;
        }
        Image winImage = obj.GetComponent<Image>();
        if (!winImage)
        {
            return;
        }
        winImage.raycastTarget = false;
        if (winImage.sprite == toFindImg.sprite)
        {
            StartCoroutine(MoveToWin(winImage));
        }
    }
    IEnumerator MoveToWin(Image winImage)
    {
        print("MoveToWin");
        YaSingleMono<CanvasController>.Instance.winPanel.enabled = true;
        YaSingleMono<SoundController>.Instance.PlayRightSound();
        // Physics is stripped from both images so neither falls nor collides while they animate.
        Collider2D col = toFindImg.GetComponent<Collider2D>();
        if(col)
        {
            Destroy(col);
        }
        Rigidbody2D rig = toFindImg.GetComponent<Rigidbody2D>();
        if(rig)
        {
            Destroy(rig);
        }
        col = winImage.GetComponent<Collider2D>();
        if (col)
        {
            Destroy(col);
        }
        rig = winImage.GetComponent<Rigidbody2D>();
        if (rig)
        {
            Destroy(rig);
        }
        Image toFindIcon = YaSingleMono<CanvasController>.Instance.toFindIcon;
        Transform toFindBone = YaSingleMono<CanvasController>.Instance.toFindBone;
        Spine.Unity.SkeletonGraphic findGuang = YaSingleMono<CanvasController>.Instance.findGuang;
        // When the tapped image is a copy with the same sprite, the copy is removed and the real
        // target appears in its place; Destroy is deferred to the end of the frame, so the next
        // line can still read the copy's position.
        if(winImage!=toFindImg)
        {
            Destroy(winImage.gameObject);
            toFindImg.transform.position = winImage.transform.position;
        }
        toFindImg.gameObject.SetActive(true);
        toFindImg.DOFade(1, 0);
        // The larger side becomes the scale of a 1x1 rect, which keeps the on-screen extent and
        // lets the later tween to scale 1 end as a unit square inside the icon.
        float scale = Mathf.Max(toFindImg.rectTransform.sizeDelta.x, toFindImg.rectTransform.sizeDelta.y);
        toFindImg.rectTransform.sizeDelta = Vector2.one;
        toFindImg.transform.localScale *= scale;
        toHide?.DOFade(0, 0.1f);
        // The glow starts on top of the image at 0.003 times the image's scale and grows to scale
        // 1 along the same path.
        findGuang.transform.localScale = toFindImg.transform.localScale * 0.003f;
        findGuang.transform.position = toFindImg.transform.position;
        findGuang.AnimationState.ClearTracks();
        yield return null;
        // Animation 2 plays once for 0.3 s, then animation 3 loops during the flight.
        findGuang.AnimationState.SetAnimation(0, "2", false);
        yield return new WaitForSeconds(0.3f);
        findGuang.AnimationState.SetAnimation(0, "3", true);
        yield return null;
        float distance = Vector2.Distance(toFindImg.transform.position, toFindIcon.transform.position);
        float speed = 25;
        // Travel time keeps a fixed speed of 25 world units per second: a distance of 50 gives a 2
        // s flight.
        float duration = distance / speed;
        findGuang.transform.DOMove(toFindIcon.transform.position,duration);
        findGuang.transform.DOScale(1, duration).SetEase(Ease.Linear);
        // Parented with its world position kept, so the local move to zero carries the image onto
        // the icon.
        toFindImg.transform.SetParent(toFindIcon.transform);
        toFindImg.transform.DOLocalMove(Vector3.zero, duration);
        toFindImg.transform.DOScale(1, duration).SetEase(Ease.Linear);
        yield return new WaitForSeconds(duration);
        findGuang.AnimationState.SetAnimation(0, "1", false);
        toFindImg.transform.DOPause();
        toFindImg.transform.SetParent(toFindBone.transform);
        // Ending here triggers the win UI through PZG_LevelStart before the win sound plays and
        // the panel is disabled.
        PZG_End();
        YaSingleMono<SoundController>.Instance.PlayWinSound();
        YaSingleMono<CanvasController>.Instance.winPanel.enabled = false;
    }
}
