/*
 * Sends OnCall with this object to onCallPzg. When callStoreObjs is set, it also calls OnWrong on
 * the PZG_Base of each stored object.
 */
using UnityEngine;

public class PZG__Componnet_OnWrong : PZG__Componnet
{
    public bool callStoreObjs;
    public PZG_Base onCallPzg;

    public override void ActiveStuff(GameObject gameObj = null)
    {

        base.ActiveStuff();
        onCallPzg?.OnCall(gameObject);

        if (callStoreObjs)
        {
            var storeObjs = GetComponent<PZG_Base>().storeObjs;
            if (storeObjs != null)
            {
                foreach (var temp in storeObjs)
                {
                    temp.GetComponent<PZG_Base>()?.OnWrong();
                }
            }
        }
    }
}
