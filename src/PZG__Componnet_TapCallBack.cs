/*
 * Forwards an activation as a tap that carries this GameObject, so receivers such as level scripts
 * can tell which object was tapped.
 */
using UnityEngine;

public class PZG__Componnet_TapCallBack : PZG__Componnet
{
    public PZG_Base callBack;
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        if(!callBack)
        {
            callBack = transform.GetComponent<PZG_Base>();
        }
        // A missing or ended target falls back to the parent's PZG_Base.
        if(!callBack||callBack.gameState == GameState.End)
        {
            callBack = transform.parent.GetComponent<PZG_Base>();
        }
        callBack?.OnTapCallBack(gameObject);
    }
}
