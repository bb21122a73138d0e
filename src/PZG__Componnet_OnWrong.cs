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
            var a = GetComponent<PZG_Base>().storeObjs;
            if (a != null)
            {
                foreach (var temp in a)
                {
                    temp.GetComponent<PZG_Base>()?.OnWrong();
                }
            }
        }
    }
}
