/*
 * Drags the object in world space. OnBeginDrag stores the offset between the object and the
 * pointer's world point, with z flattened to 0, and OnDrag places the object at the pointer plus
 * that offset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAble : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector2 offset;

    public void OnBeginDrag(PointerEventData eventData)
    {
        Vector3 curpos = Camera.main.ScreenToWorldPoint(eventData.position);
        curpos.z = 0;
        offset = transform.position - curpos;//记录鼠标位置跟图片位置的偏差
        transform.position = curpos + (Vector3)offset;//再校正位置，防止拖动坐标跳变
    }

    public void OnDrag(PointerEventData eventData)
    {

        Vector3 curpos = Camera.main.ScreenToWorldPoint(eventData.position);
        curpos.z = 0;
        transform.position = curpos + (Vector3)offset;//得到最新的位置

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        
    }
}
