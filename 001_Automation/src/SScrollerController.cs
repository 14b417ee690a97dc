using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI.SmartScroller
{
    /// <summary>
    /// A vertical list of count rows of one prefab in scrollRect.content. Only the rows in view exist: a row
    /// that leaves the view is kept aside and bound (SScrollItem.OnItemIndexChanged) to the next index that
    /// comes into view. As with the engine's ScrollRect, the content hangs from the top of the view and
    /// content.anchoredPosition.y is how far the list is scrolled down; row i lies rowHeight * i below the
    /// content's top. The list's own rect is its view.
    /// </summary>
    public class SScrollerController : MonoBehaviour
    {
        public ScrollRect scrollRect;
        public event System.Action<UI.SmartScroller.SScrollItem, int> OnItemClick;
        public event System.Action OnScrolling;
        public event System.Action<int, int, float, float, bool> OnMoveItem;

        internal SScrollItem prefab;
        internal int count;
        private readonly Dictionary<int, SScrollItem> rows = new Dictionary<int, SScrollItem>();
        private readonly List<SScrollItem> spare = new List<SScrollItem>();
        private float lastScroll;
        private int updateInFrames = -1;
        private bool dirty;
        // The row that MoveItem is moving, where to, and how far it has gone (0 to 1).
        private int moveFrom = -1;
        private int moveTo = -1;
        private float moveProgress;

        internal float RowHeight { get { return prefab == null ? 0 : (prefab.transform as RectTransform).rect.height; } }

        private float Scroll { get { return scrollRect.content.anchoredPosition.y; } }

        private float ViewHeight { get { return (transform as RectTransform).rect.height; } }

        /// <summary>Lists count rows, with initialIndex placed in the view at pivot (0 the top, 1 the bottom).</summary>
        public void Setup(UI.SmartScroller.SScrollItem prefab, int count, int initialIndex = 0, float pivot = 0)
        {
            Clear();
            this.prefab = prefab;
            this.count = count;
            RectTransform content = scrollRect.content;
            content.sizeDelta = new Vector2(content.sizeDelta.x, count * RowHeight);
            float scroll = initialIndex * RowHeight - pivot * (ViewHeight - RowHeight);
            scroll = Mathf.Clamp(scroll, 0, Mathf.Max(0, count * RowHeight - ViewHeight));
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, scroll);
            lastScroll = scroll;
            Refresh(true);
        }

        /// <summary>Binds the rows in view to their indices again, at once for a negative value, else after that many frames.</summary>
        public void RequestUpdate(int index)
        {
            if (index < 0)
                Refresh(true);
            else
                updateInFrames = updateInFrames < 0 ? index : Mathf.Min(updateInFrames, index);
        }

        /// <summary>The row showing index, or null when it is out of view.</summary>
        public UI.SmartScroller.SScrollItem GetItemAt(int index)
        {
            SScrollItem row;
            return rows.TryGetValue(index, out row) ? row : null;
        }

        /// <summary>
        /// After delay, moves the row of index from to the place of index to, taking duration a row passed,
        /// while the rows between make room; OnMoveItem reports each step and then the end. The indices keep
        /// their data: the caller reorders it when the move has finished.
        /// </summary>
        public void MoveItem(int from, int to, float duration, float delay)
        {
            StartCoroutine(Move(from, to, duration, delay));
        }

        private IEnumerator Move(int from, int to, float duration, float delay)
        {
            yield return new WaitForSeconds(delay);
            moveFrom = from;
            moveTo = to;
            float total = duration * Mathf.Abs(to - from);
            for (float t = 0; t < total; t += Time.deltaTime)
            {
                moveProgress = t / total;
                Refresh(false);
                if (OnMoveItem != null)
                    OnMoveItem(from, to, duration, delay, false);
                yield return null;
            }
            moveFrom = moveTo = -1;
            Refresh(false);
            if (OnMoveItem != null)
                OnMoveItem(from, to, duration, delay, true);
        }

        /// <summary>Lays the rows out again in the next LateUpdate (the view's size has changed).</summary>
        public void SetDirty()
        {
            dirty = true;
        }

        /// <summary>Removes every row: the list is empty until the next Setup.</summary>
        public void Clear()
        {
            StopAllCoroutines();
            moveFrom = moveTo = -1;
            foreach (SScrollItem row in rows.Values)
                Destroy(row.gameObject);
            foreach (SScrollItem row in spare)
                Destroy(row.gameObject);
            rows.Clear();
            spare.Clear();
            count = 0;
        }

        private void OnDisable()
        {
            moveFrom = moveTo = -1;
        }

        private void LateUpdate()
        {
            if (prefab == null)
                return;
            if (Scroll != lastScroll)
            {
                lastScroll = Scroll;
                dirty = true;
                if (OnScrolling != null)
                    OnScrolling();
            }
            bool rebind = updateInFrames == 0;
            if (updateInFrames >= 0)
                updateInFrames--;
            if (dirty || rebind)
            {
                dirty = false;
                Refresh(rebind);
            }
        }

        /// <summary>Where index is shown, in rows from the content's top (moved rows lie between two places).</summary>
        private float ShownAt(int index)
        {
            if (moveFrom < 0)
                return index;
            if (index == moveFrom)
                return Mathf.Lerp(moveFrom, moveTo, moveProgress);
            if (moveTo < moveFrom && index >= moveTo && index < moveFrom)
                return index + moveProgress;
            if (moveTo > moveFrom && index > moveFrom && index <= moveTo)
                return index - moveProgress;
            return index;
        }

        /// <summary>Where index lies against the view: 0 wholly in view, -1 (partly) above it, 1 below.</summary>
        internal int PlaceOf(int index)
        {
            float top = ShownAt(index) * RowHeight - Scroll;
            if (top < -0.5f)
                return -1;
            return top + RowHeight > ViewHeight + 0.5f ? 1 : 0;
        }

        private void Refresh(bool rebindAll)
        {
            float height = RowHeight;
            if (height <= 0)
                return;
            List<int> inView = new List<int>();
            int first = Mathf.Max(0, Mathf.FloorToInt(Scroll / height) - 1);
            int last = Mathf.Min(count - 1, Mathf.CeilToInt((Scroll + ViewHeight) / height));
            for (int i = first; i <= last; i++)
                inView.Add(i);
            if (moveFrom >= 0 && moveFrom < count && !inView.Contains(moveFrom))
                inView.Add(moveFrom);
            inView.RemoveAll(i => ShownAt(i) * height >= Scroll + ViewHeight || (ShownAt(i) + 1) * height <= Scroll);

            foreach (int index in new List<int>(rows.Keys))
            {
                if (!inView.Contains(index))
                {
                    rows[index].gameObject.SetActive(false);
                    spare.Add(rows[index]);
                    rows.Remove(index);
                }
            }
            foreach (int index in inView)
            {
                SScrollItem row;
                bool bind = rebindAll;
                if (!rows.TryGetValue(index, out row))
                {
                    if (spare.Count > 0)
                    {
                        row = spare[spare.Count - 1];
                        spare.RemoveAt(spare.Count - 1);
                    }
                    else
                    {
                        row = MakeRow(prefab, scrollRect.content, OnRowClick);
                    }
                    row.gameObject.SetActive(true);
                    rows[index] = row;
                    bind = true;
                }
                RectTransform rect = row.transform as RectTransform;
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -ShownAt(index) * height);
                if (bind)
                    row.OnItemIndexChanged(index);
            }
        }

        private void OnRowClick(SScrollItem row)
        {
            foreach (KeyValuePair<int, SScrollItem> pair in rows)
            {
                if (pair.Value == row && OnItemClick != null)
                {
                    OnItemClick(row, pair.Key);
                    return;
                }
            }
        }

        /// <summary>A copy of prefab hung from the top of parent; a tap on its Button goes to onClick.</summary>
        internal static SScrollItem MakeRow(SScrollItem prefab, RectTransform parent, Action<SScrollItem> onClick)
        {
            SScrollItem row = Instantiate(prefab, parent);
            RectTransform rect = row.transform as RectTransform;
            rect.anchorMin = rect.anchorMax = rect.pivot = new Vector2(0.5f, 1f);
            Button button = row.GetComponent<Button>();
            if (button != null)
                button.onClick.AddListener(() => onClick(row));
            return row;
        }
    }
}
