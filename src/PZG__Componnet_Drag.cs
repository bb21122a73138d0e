/*
 * Drags a transform with the mouse from activation until the left button is released. It can keep
 * the initial grab offset and clamps height between downSide and upSide. isDragging is public so
 * other code can see an active drag. With releaseBack, the object snaps back to where it was at
 * activation.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 拖拽
/// </summary>
public class PZG__Componnet_Drag : PZG__Componnet
{
    public bool releaseBack;           //松手返回
    public Transform dragObj;          //被拖拽的物体，默认就为自己
    public bool withOffset;            //拖拽的时候是否带了偏移
    public Transform downSide;         //y轴并限制向下滑动
    public Transform upSide;           //y轴并限制向上滑动

    [HideInInspector]
    public bool isDragging;
    Vector3 origPos;

    Vector2 offset = Vector2.zero;

    private void Start()
    {
        if (!dragObj)
        {
            dragObj = transform;
        }
    }

    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();

        // origPos is taken per activation, so releaseBack returns to the position at the start of
        // this drag.
        origPos = dragObj.position;
        StartCoroutine(Draging());
    }


    IEnumerator Draging()
    {
        isDragging = true;

        if (withOffset)
        {
            // offset is a Vector2, so the z part of the difference is discarded.
            offset = dragObj.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        while (true)
        {
            // Yielding first means the release check begins on the frame after activation.
            yield return null;

            //离开屏幕
            if (Input.GetMouseButtonUp(0))
            {
                //离开屏幕以后直接结束
                if (releaseBack)
                {
                    dragObj.position = origPos;
                    break;
                }
                break;
            }

            //拖动
            var newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is set to 0 so the object stays on the 2D plane instead of the camera's depth.
            newPos.z = 0;

            //downSide
            if (downSide)
            {
                // downSide and upSide clamp only y; x follows the pointer freely.
                if (newPos.y < downSide.position.y)
                {
                    newPos.y = downSide.position.y;
                }
            }

            //upSide
            if (upSide)
            {
                if (newPos.y > upSide.position.y)
                {
                    newPos.y = upSide.position.y;
                }
            }

            dragObj.position = newPos + (Vector3)offset;
        }

        isDragging = false;
    }
}
