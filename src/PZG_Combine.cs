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
        ContactFilter2D filter = new ContactFilter2D();
        filter.useTriggers = true;
        int hits = col1.OverlapCollider(filter, new Collider2D[] { col2 });
        print(hits);
        if(hits>0)
        {
            PZG_End();
        }
    }
}
