/*
 * Drives a draw-to-catch level on top of PZG_Tap. Starting enables painting, and when drawing
 * finishes the drawn line and a ball get physics so they fall. The first hit reported through
 * TriggerEnter2D marks the level right, freezes the character animation and turns the hit object
 * into a broken ball. Tapping the ball while its sprite is not the broken one flies the parent
 * level's target image into the on-screen icon and ends the puzzle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// draw one and one
/// </summary>
public class PZG_Dop : PZG_Tap
{
    public bool drawOne;
    public PaintPanel paintPanel;
    public Rigidbody2D ballRigidbody;
    public Text countingDown;
    public GameObject coutedShow, coutedHide;
    public Image brokenBall;
    public Spine.Unity.SkeletonGraphic skeleton;
    public Spine.Unity.SkeletonGraphic toturial;
    Image toFindImg;
    public override void PZG_Start()
    {
        base.PZG_Start();
        paintPanel.StartPaint();
        // The target image comes from the enclosing PZG_LevelStartBrain; MoveToWin relies on it.
        toFindImg = GetComponentInParent<PZG_LevelStartBrain>().toFindImg;
    }
    void StartSimRig()
    {
        if(!ballRigidbody)
        {
            return;
        }
        ballRigidbody.simulated = true;
        // Launches the ball downward at 10 units per second.
        ballRigidbody.velocity = Vector3.down * 10;
    }
    bool drawFinish;
    /// <summary>
    /// Guarded by drawFinish, so only the first call fires OnCall components and releases physics.
    /// </summary>
    public void DrawFinish()
    {
        if(drawFinish)
        {
            return;
        }
        print("draw finish");
        OnCall(gameObject);
        if(toturial)
        {
            toturial.gameObject.SetActive(false);
        }
        StartSimRig();
        drawFinish = true;
        if(paintPanel)
        {
            Rigidbody2D rig = paintPanel.line.GetComponent<Rigidbody2D>();
            if(rig)
            {
                rig.simulated = true;
            }
        }
        if(drawOne)
        {
            paintPanel.gameObject.SetActive(false);
        }
    }
    bool hit;
    /// <summary>
    /// Called from elsewhere with the collider that was hit; the hit flag makes only the first
    /// contact count.
    /// </summary>
    public void TriggerEnter2D(Collider2D collision)
    {
        if (hit)
        {
            return;
        }
        print("hit");
        hit = true;
        OnRight();
        if(skeleton)
        {
            skeleton.timeScale = 0;
        }
        Image img = collision.GetComponent<Image>();
        if(img)
        {
            img.sprite = brokenBall.sprite;
        }
        // With its collider disabled and the ball's physics off, nothing moves or collides after
        // the hit.
        collision.sharedMaterial = null;
        collision.enabled = false;
        ballRigidbody.simulated = false;
        PZG__Componnet_TapCallBack tapCallBack = collision.GetComponent<PZG__Componnet_TapCallBack>();
        if(tapCallBack)
        {
            // Removing the tap forwarder stops taps on the broken object from reaching
            // OnTapCallBack.
            Destroy(tapCallBack);
        }
    }
    public override void OnTapCallBack(GameObject obj)
    {
        base.OnTapCallBack(obj);
        if (obj != ballRigidbody.gameObject)
        {
            return;
        }
        Image img = obj.GetComponent<Image>();
        if (!img)
        {
            return;
        }
        // A broken ball never wins; only an intact ball starts the fly-to-icon sequence.
        if (img.sprite != brokenBall.sprite)
        {
            StartCoroutine(MoveToWin());
        }
    }
    IEnumerator MoveToWin()
    {
        print("MoveToWin");
        Image toFindIcon = YaSingleMono<CanvasController>.Instance.toFindIcon;
        Transform toFindBone = YaSingleMono<CanvasController>.Instance.toFindBone;
        toFindImg.gameObject.SetActive(true);
        toFindImg.DOFade(1, 0);
        Collider2D col = toFindImg.GetComponent<Collider2D>();
        if (col)
        {
            Destroy(col);
        }
        Rigidbody2D rig = toFindImg.GetComponent<Rigidbody2D>();
        if (rig)
        {
            Destroy(rig);
        }
        // Size is moved into scale: a 200x120 rect becomes a 1x1 rect at scale 200, so the later
        // tween to scale 1 shrinks it to a unit square inside the icon.
        float scale = Mathf.Max(toFindImg.rectTransform.sizeDelta.x, toFindImg.rectTransform.sizeDelta.y);
        toFindImg.rectTransform.sizeDelta = Vector2.one;
        toFindImg.transform.localScale *= scale;
        // SetParent keeps the world position, so the local move to zero glides the image onto the
        // icon.
        toFindImg.transform.SetParent(toFindIcon.transform);
        toFindImg.transform.DOLocalMove(Vector3.zero, 0.6f);
        toFindImg.transform.DOScale(1, 0.6f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.6f);
        // The wait matches the 0.6 s tweens; pausing stops any remainder before the image moves
        // under the bone.
        toFindImg.transform.DOPause();
        toFindImg.transform.SetParent(toFindBone.transform);
        PZG_End();
    }
}
