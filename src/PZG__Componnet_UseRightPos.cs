/*
 * Ends this object's PZG_Base when OnUse is called while the component is active and the target
 * position lies inside rightCollider; target defaults to this transform.
 */
using UnityEngine;

public class PZG__Componnet_UseRightPos : PZG__Componnet,IPZG_OnUse
{
    public Collider2D rightCollider;
    public Transform target;
    private void Start()
    {
        if(!target)
        {
            target = transform;
        }
    }
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
    }
    public void OnUse()
    {
        if(!active)
        {
            return;
        }
        // OverlapPoint tests only the x and y of the position.
        if(rightCollider.OverlapPoint(target.position))
        {
            GetComponent<PZG_Base>().PZG_End();
        }
    }
}
