/*
 * Shows one image from a sequence and advances it each time the mouse button is released while
 * col1 touches one of the listed colliders, destroying that collider's object. Reaching the last
 * image ends the puzzle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PZG_ItemsCombine : PZG_Base
{
    public Image[] images;
    public Collider2D col1;
    public Collider2D[] colliders;
    List<Collider2D> colliderArr;
    int index = 0;
    public override void Start()
    {
        base.Start();
        colliderArr = new List<Collider2D>(colliders);
        RefreshImg();
    }
    // Update is called once per frame
    void Update()
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0))
        {
            OnUse();
        }
    }
    private void OnUse()
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        ContactFilter2D filter = new ContactFilter2D();
        filter.useTriggers = true;
        List<Collider2D> hits = new List<Collider2D>();
        Physics2D.OverlapCollider(col1, filter, hits);
        // Only the first overlap result is examined; other touching colliders are ignored until
        // the next release.
        if (hits.Count > 0)
        {
            if (colliderArr.Contains(hits[0]))
            {
                Destroy(hits[0].gameObject);
                index++;
                RefreshImg();
            }
        }
    }
    void RefreshImg()
    {
        if (index < 0 || index >= images.Length)
        {
            Debug.LogWarning("images length error");
            return;
        }
        foreach (var image in images)
        {
            image.enabled = false;
        }
        images[index].enabled = true;
        // With three images, index starts at 0 and two accepted drops bring it to 2, which shows
        // the last image and ends the puzzle.
        if (index >= images.Length - 1)
        {
            PZG_End();
        }
    }
}
