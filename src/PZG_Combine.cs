/*
 * Ends the puzzle when OnUse is called while running and col1 overlaps col2, with trigger
 * colliders counted; col1 falls back to this object's own Collider2D when it is unassigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class PZG_Combine : PZG_Base,IPZG_OnUse
{
    public Collider2D col1;
    public Collider2D col2;
    public void OnUse()
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (col1 == null)
        {
            col1 = GetComponent<Collider2D>();
        }
        if (col1 == null || col2 == null)
        {
            return;
        }
        // A fresh filter applies no layer or depth limits; only triggers are switched on.
        ContactFilter2D filter = new ContactFilter2D();
        filter.useTriggers = true;
        List<Collider2D> hits = new List<Collider2D>();
        col1.OverlapCollider(filter, hits);
        print(hits.Count);
        if(hits.Contains(col2))
        {
            PZG_End();
        }
    }
}
