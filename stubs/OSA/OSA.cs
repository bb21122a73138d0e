// Stand-in for Optimized ScrollView Adapter (OSA): GridAdapter, GridParams, CellViewsHolder,
// SimpleDataHelper and the GetComponentAtPath extension. Plain: one cell per item (no recycling),
// laid out in rows under the content, and a vertical drag scroll with a decaying fling.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;

namespace Com.TheFallenGames.OSA.CustomAdapters.GridView
{
    // What the scene sets up: where the cells go and what each cell is made from.
    [Serializable]
    public class GridParams
    {
        // The scrolled object the cells are put under.
        public RectTransform Content;

        // The cell template; its sizeDelta is the cell size.
        public RectTransform Grid_CellPrefab;
    }

    // The parts of one cell.
    public class CellViewsHolder
    {
        // The cell's root object.
        public RectTransform views;

        // The item this cell shows.
        public int ItemIndex;

        // Finds the cell's parts under views; the base has none of its own.
        public virtual void CollectViews()
        {
        }
    }

    // How the data helper tells its adapter that the item list changed.
    internal interface IItemCountListener
    {
        void ResetItems(int count);
    }

    public abstract class GridAdapter<TParams, TCellVH> : MonoBehaviour, IItemCountListener,
        IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
        where TParams : GridParams, new()
        where TCellVH : CellViewsHolder, new()
    {
        public TParams Parameters = new TParams();

        // Scrolling speed in content units a second (only y is used).
        public Vector2 Velocity { get; protected set; }

        readonly List<TCellVH> cells = new List<TCellVH>();
        bool dragging;
        float scrolled;        // how far the content is scrolled up from its top position
        bool homeKnown;
        Vector3 contentHome;   // the content's local position when not scrolled
        double lastNormPos = double.NaN;

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
            if (dragging || Velocity == Vector2.zero)
            {
                return;
            }
            // A released fling slows down to a stop.
            float dt = Time.deltaTime;
            ScrollBy(Velocity.y * dt, true);
            Velocity *= (float)Math.Pow(0.135, dt);
            if (Velocity.magnitude < 1f)
            {
                Velocity = Vector2.zero;
            }
        }

        // Fills in a cell for its ItemIndex.
        protected abstract void UpdateCellViewsHolder(TCellVH newOrRecycled);

        // Called before a cell is removed (newItemIndex -1: it is not reused).
        protected virtual void OnBeforeRecycleOrDisableCellViewsHolder(TCellVH inRecycleBinOrVisible, int newItemIndex)
        {
        }

        // Told the normalized scroll position (1 = top, 0 = bottom) whenever it changes.
        protected virtual void OnScrollPositionChanged(double normPos)
        {
        }

        public virtual void StopMovement()
        {
            Velocity = Vector2.zero;
        }

        // Updates every cell again.
        public void Refresh()
        {
            foreach (TCellVH vh in cells)
            {
                UpdateCellViewsHolder(vh);
            }
        }

        // Rebuilds the cells: one per item, made from the prefab under the content.
        void IItemCountListener.ResetItems(int count)
        {
            foreach (TCellVH vh in cells)
            {
                OnBeforeRecycleOrDisableCellViewsHolder(vh, -1);
                Destroy(vh.views.gameObject);
            }
            cells.Clear();
            if (Parameters == null || Parameters.Content == null || Parameters.Grid_CellPrefab == null)
            {
                Debug.LogError(name + ": GridParams needs Content and Grid_CellPrefab");
                return;
            }
            RememberHome();
            Vector2 size = CellSize();
            int columns = Columns();
            for (int i = 0; i < count; i++)
            {
                RectTransform cell = Instantiate(Parameters.Grid_CellPrefab, Parameters.Content);
                cell.gameObject.SetActive(true);
                cell.localPosition = new Vector3((i % columns) * size.x, -(i / columns) * size.y, 0f);
                var vh = new TCellVH { views = cell, ItemIndex = i };
                vh.CollectViews();
                cells.Add(vh);
            }
            foreach (TCellVH vh in cells)
            {
                UpdateCellViewsHolder(vh);
            }
            ScrollBy(0f, false);
        }

        // A press on the grid (it comes to the drag handler, so a cell's click still works) stops a fling.
        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            StopMovement();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragging = true;
            Velocity = Vector2.zero;
        }

        public void OnDrag(PointerEventData eventData)
        {
            float dy = eventData.delta.y;
            ScrollBy(dy, true);
            float dt = Time.deltaTime;
            Velocity = dt > 0f ? new Vector2(0f, dy / dt) : Vector2.zero;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            dragging = false;
        }

        // Moves the content up by dy (clamped to the scrollable length) and, when report is set,
        // reports the position if it changed.
        void ScrollBy(float dy, bool report)
        {
            if (Parameters == null || Parameters.Content == null)
            {
                return;
            }
            RememberHome();
            float length = ScrollableLength();
            scrolled = Mathf.Clamp(scrolled + dy, 0f, length);
            if (scrolled <= 0f || scrolled >= length)
            {
                // At an edge the fling stops.
                Velocity = Vector2.zero;
            }
            Parameters.Content.localPosition = contentHome + new Vector3(0f, scrolled, 0f);
            double normPos = length > 0f ? 1.0 - scrolled / length : 1.0;
            if (normPos != lastNormPos)
            {
                lastNormPos = normPos;
                if (report)
                {
                    OnScrollPositionChanged(normPos);
                }
            }
        }

        void RememberHome()
        {
            if (!homeKnown)
            {
                homeKnown = true;
                contentHome = Parameters.Content.localPosition;
            }
        }

        Vector2 CellSize()
        {
            return Parameters.Grid_CellPrefab != null ? Parameters.Grid_CellPrefab.sizeDelta : new Vector2(100f, 100f);
        }

        // As many cells a row as fit across the adapter's own rect.
        int Columns()
        {
            float width = ((RectTransform)transform).rect.width;
            return Math.Max(1, (int)(width / Math.Max(1f, CellSize().x)));
        }

        // Content height beyond what the adapter's own rect shows.
        float ScrollableLength()
        {
            int rows = (cells.Count + Columns() - 1) / Columns();
            float height = ((RectTransform)transform).rect.height;
            return Math.Max(0f, rows * CellSize().y - height);
        }
    }
}

namespace Com.TheFallenGames.OSA.DataHelpers
{
    // The item list of an adapter; changes made through it rebuild the adapter's cells.
    public class SimpleDataHelper<T>
    {
        readonly IItemCountListener adapter;

        public SimpleDataHelper(MonoBehaviour adapter)
        {
            this.adapter = (IItemCountListener)adapter;
        }

        public List<T> List { get; } = new List<T>();

        public int Count
        {
            get { return List.Count; }
        }

        public T this[int index]
        {
            get { return List[index]; }
        }

        // Call after changing List directly.
        public void NotifyListChangedExternally()
        {
            adapter.ResetItems(List.Count);
        }

        public void ResetItems(IList<T> items)
        {
            List.Clear();
            List.AddRange(items);
            NotifyListChangedExternally();
        }
    }
}

namespace frame8.Logic.Misc.Other.Extensions
{
    public static class TransformExtensions
    {
        // result = the T on the child at path (Transform.Find), or null when either is missing.
        public static void GetComponentAtPath<T>(this Transform t, string path, out T result) where T : Component
        {
            Transform child = t.Find(path);
            result = child != null ? child.GetComponent<T>() : null;
        }
    }
}
