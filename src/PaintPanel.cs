/*
 * Turns a held pointer into a drawn line. OnPointerDown arms tracking, and Update reads the mouse
 * in world space every frame. Once movement passes paintDis, Update starts a fresh LineRenderer
 * stroke and adds points about paintDis apart. Each frame it rebuilds the line's PolygonCollider2D
 * as a strip around the points. OnPointerUp sends DrawFinish upwards only if a stroke was drawn,
 * and nothing reacts until StartPaint sets painting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class PaintPanel : YaSingleMono<PaintPanel>, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    
    public float paintDis = 0.2f;   // 增加画线平滑度 两点之间最多插入点大概的距离
    public LineRenderer line;
    Vector3? lastPaintPos = null;   // 上次画的点
    public bool painting = false;

    public List<Vector3> drawPoints = new List<Vector3>(); //记录pl点的集合
    private PolygonCollider2D polygonCollider;   // 画线的碰撞体
    private float colliderWidth; // 碰撞体宽度
    private List<Vector2> pointList2 = new List<Vector2>(); // 点集合2d版

    bool drawing = false;
    public void StartPaint()
    {
        painting = true;
    }

    protected override void Awake()
    {
        base.Awake();

        // The collider must sit on the same GameObject as the LineRenderer.
        polygonCollider = line.GetComponent<PolygonCollider2D>();
    }

    /// <summary>
    /// 获取线条碰撞体的范围点 2D
    /// </summary>
    private List<Vector2> GetColliderPath(List<Vector3> pointList3)
    {
        colliderWidth = line.startWidth;

        pointList2.Clear();//清空刷新
        for (int i = 0; i < pointList3.Count; i++)
        {
            pointList2.Add(pointList3[i]);
        }

        List<Vector2> figure = new List<Vector2>();

        // Each segment's perpendicular (cross with forward, normalized) is offset by half the
        // width on both sides. Lower points go to the front and upper points to the back, making a
        // closed outline. For (0,0),(1,0) with width 0.2 this gives
        // [(1,-0.1),(0,-0.1),(0,0.1),(1,0.1)]. The last point reuses the previous segment's
        // normal, and fewer than two points give an empty path.
        for (int i = 1; i < pointList2.Count; i++)
        {
            Vector3 originalVector3 = Vector3.Cross(pointList2[i - 1] - pointList2[i], Vector3.forward);
            Vector2 normV2 = originalVector3.normalized;

            Vector2 pointLeftTop = pointList2[i - 1] + colliderWidth * 0.5f * normV2;
            Vector2 pointLeftDown = pointList2[i - 1] - colliderWidth * 0.5f * normV2;

            figure.Insert(0, pointLeftDown);
            figure.Add(pointLeftTop);

            //当是最后一个点，要处理下，左右下上
            if (i == pointList2.Count - 1)
            {
                //添加下一个点的  左上 和左下
                pointLeftTop = pointList2[i] + colliderWidth * 0.5f * normV2;
                pointLeftDown = pointList2[i] - colliderWidth * 0.5f * normV2;

                figure.Insert(0, pointLeftDown);
                figure.Add(pointLeftTop);
            }
        }
        return figure;

    }

    private void CreateColliderLine()
    {
        List<Vector2> colliderPath = GetColliderPath(drawPoints);
        polygonCollider.SetPath(0, colliderPath.ToArray());
    }

    /// <summary> 随手指画一个点 </summary>
    private void PaintOnePoint(Vector3 curPaintPos)
    {
        // The whole list is resent to the LineRenderer on every call. Both lastPaintPos and
        // lastPos move to this point.
        drawPoints.Add(curPaintPos);
        line.positionCount = drawPoints.Count;

        line.SetPositions(drawPoints.ToArray()); //划线
        lastPaintPos = curPaintPos;
        lastPos = curPaintPos;
    }

    /// <summary> 增加画线平滑度 处理两点之间的差值 </summary>
    float? PaintPoints(Vector3 curPaintPos)
    {
        if (lastPaintPos == null)
        {
            Debug.LogWarning("no lastPaintPos");
            return null;
        }
        float realCutDis = Vector3.Distance(lastPaintPos.Value, curPaintPos);
        // Steps forward paintDis at a time from the last painted point and returns the leftover
        // distance. With paintDis 0.2 and a 0.5 gap, it paints at 0.2 and 0.4 and returns 0.1.
        while (realCutDis > paintDis)
        {
            Vector3 midPos = Vector3.Lerp(lastPaintPos.Value, curPaintPos, paintDis / realCutDis);
            PaintOnePoint(midPos);
            realCutDis = Vector3.Distance(lastPaintPos.Value, curPaintPos);
        }
        return realCutDis;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!painting) return;

        PointerDowning = true;
        // Reads Input.mousePosition rather than eventData. The z argument is the camera's
        // distance, placing the point on the plane at local z 0 for a camera at negative local z.
        lastPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.localPosition.z));
        lastPaintPos = lastPos;
        deltaDisSum = 0;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!painting)
        {
            return;
        }

        // A tap that never passed paintDis draws nothing and sends no DrawFinish.
        if (drawing)
        {
            SendMessageUpwards("DrawFinish");
        }
        PointerDowning = false;

        lastPaintPos = null;
        lastPos = null;
        deltaDisSum = 0;

        drawing = false;
    }

    bool PointerDowning = false;
    float deltaDisSum = 0;
    Vector3? lastPos = null;
    // 手势移动
    private void Update()
    {
        
        if (!painting) return;

        
        if (PointerDowning)
        {
            var curPaintPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.localPosition.z));
            if (lastPaintPos != null && lastPos != null)
            {
                // deltaDisSum collects travel since the last painted point. The first time it
                // passes paintDis, the previous line is cleared and a new stroke starts.
                float deltaDis = Vector3.Distance(curPaintPos, lastPos.Value);
                deltaDisSum += deltaDis;
                if (deltaDisSum > paintDis)
                {
                    if (!drawing)
                    {
                        drawing = true;
                        drawPoints.Clear();
                        line.positionCount = 0;
                        curPaintPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.localPosition.z));
                        PaintOnePoint(curPaintPos);

                        deltaDisSum = 0;
                    }
                    else
                    {
                        // The leftover after subtracting paintDis tells how far back along this
                        // frame's move the point belongs. With paintDis 0.2, a sum of 0.15 and a
                        // move of 0.1, the sum becomes 0.05 and the point lands halfway along the
                        // move.
                        deltaDisSum -= paintDis;

                        float deltaPosLength = (deltaDis - deltaDisSum);
                        var newPos = Vector3.Lerp(lastPos.Value, curPaintPos, deltaPosLength / deltaDis);

                        PaintOnePoint(newPos);

                        // A single move longer than paintDis is filled in by PaintPoints, and its
                        // leftover becomes the new sum.
                        if (deltaDis > paintDis)
                        {
                            var realCutDist = PaintPoints(curPaintPos);
                            if (realCutDist != null)
                                deltaDisSum = realCutDist.Value;
                        }
                    }
                }

                // The collider is rebuilt every frame the pointer is down, even when no point was
                // added.
                lastPos = curPaintPos;
                CreateColliderLine();
            }
        }
    }

    private void OnDisable()
    {
        // Clearing the start point keeps a re-enabled panel from interpolating from a stale
        // position.
        lastPaintPos = null;
    }

    public void OnDrag(PointerEventData eventData)
    {
        
    }
}
