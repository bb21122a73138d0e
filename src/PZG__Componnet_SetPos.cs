/*
 * Moves target to the pointer's world position, either once or every frame while continueFollow is
 * set, with optional tiny random jitter. With tapFollow, target is parked at (-1,-1) while the
 * left button is not held.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 设置某物体的位置
/// </summary>
public class PZG__Componnet_SetPos : PZG__Componnet
{
    public Transform target;
    public bool continueFollow=false;
    public bool rand;

    public bool tapFollow;
    bool mouseDown;

    public override void ActiveStuff(GameObject obj = null)
    {
        base.ActiveStuff();

        StartCoroutine(Doing());
    }

    IEnumerator Doing()
    {
        do
        {
            if (target)
            {
                // mouseDown is a field, so the pressed state carries across frames and
                // activations.
                if (Input.GetMouseButtonDown(0))
                {
                    mouseDown = true;
                }

                if (Input.GetMouseButtonUp(0))
                {
                    mouseDown = false;
                }

                if (tapFollow && !mouseDown)
                {
                    target.transform.position = Vector2.one * -1;
                    // continue in a do-while jumps to the condition, so without continueFollow the
                    // loop ends here.
                    yield return null;

                    continue;
                }

                Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                if (rand)
                {
                    // Jitter stays within 0.01 world units.
                    newPos += (Vector3)Random.insideUnitCircle * .01f;
                }

                newPos.z = 0;

                target.position = newPos;
            }

            yield return null;
        } while (continueFollow);
    }
}
