/*
 * Enables physics simulation on rigidbody2 and gives it a downward velocity of 30 units per
 * second.
 */
using UnityEngine;
/// <summary>
/// 开启重力模拟
/// </summary>
public class PZG__Componnet_RigSimulateOn : PZG__Componnet
{
    public Rigidbody2D rigidbody2;
    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        rigidbody2.simulated = true;
        rigidbody2.velocity = Vector3.down*30;
    }
}
