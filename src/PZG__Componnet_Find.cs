/*
 * On activation, passes tapFind to MovingItem on the GammingUI singleton.
 */
using UnityEngine;

public class PZG__Componnet_Find : PZG__Componnet
{
    public PZG_TapFind tapFind;
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        YaSingleMono<GammingUI>.Instance.MovingItem(tapFind);
    }
}
