using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI.SmartScroller
{
    /// <summary>
    /// The footer of an SScrollerController list: it pins one index (currentIndex) and, whenever that index's
    /// row is not wholly in the list's view, shows it with visibleCount rows around it in its own rows of the
    /// list's prefab: at the top (State.Top) when the row is above the view, at the bottom (State.Bottom) when
    /// below. content holds those rows and is active only while the footer shows; parentSize is its size.
    /// The list is the SScrollerController beside the footer, under the same parent.
    /// </summary>
    public class SScrollerItemFocus : MonoBehaviour
    {
        public event System.Action<UI.SmartScroller.SScrollerItemFocus.State, UI.SmartScroller.SScrollerItemFocus.State> OnStateChanged;
        public event System.Action<UI.SmartScroller.SScrollItem, int> OnItemClick;
        public event System.Action<int, float, float, float, bool> OnAnimateToPosition;
        public RectTransform content;
        public int currentIndex;
        public int visibleCount;
        public Vector2 parentSize;
        private State state = State.Disabled;
        private float pivot;
        private int firstIndex = -1;
        private int updateInFrames = -1;
        private readonly List<SScrollItem> rows = new List<SScrollItem>();
        private SScrollerController list;

        private SScrollerController controller
        {
            get
            {
                if (list == null)
                    list = transform.parent.GetComponentInChildren<SScrollerController>(true);
                return list;
            }
        }

        /// <summary>Pins index, shown with count rows, index placed among them at pivot (0 the first, 1 the last).</summary>
        public void FocusOn(int index, int count, float pivot)
        {
            visibleCount = count;
            SetCurrentIndex(index, pivot);
        }

        /// <summary>The footer's row showing index, or null.</summary>
        public UI.SmartScroller.SScrollItem GetItemAt(int index)
        {
            int i = index - firstIndex;
            return firstIndex >= 0 && i >= 0 && i < rows.Count ? rows[i] : null;
        }

        /// <summary>Binds the footer's rows again, at once for a negative value, else after that many frames.</summary>
        public void RequestUpdate(int index)
        {
            if (index < 0)
                Layout(true);
            else
                updateInFrames = updateInFrames < 0 ? index : Mathf.Min(updateInFrames, index);
        }

        /// <summary>Pins index, keeping the number of rows shown.</summary>
        public void SetCurrentIndex(int index, float pivot)
        {
            currentIndex = index;
            this.pivot = pivot;
            Layout(false);
        }

        /// <summary>After delay, runs the pinned index to index over duration; OnAnimateToPosition reports each step and the end.</summary>
        public void AnimateToIndex(int index, float duration, float delay, float pivot)
        {
            StartCoroutine(Animate(index, duration, delay, pivot));
        }

        private IEnumerator Animate(int index, float duration, float delay, float pivot)
        {
            yield return new WaitForSeconds(delay);
            int from = currentIndex;
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                SetCurrentIndex(Mathf.RoundToInt(Mathf.Lerp(from, index, t / duration)), pivot);
                if (OnAnimateToPosition != null)
                    OnAnimateToPosition(index, duration, delay, pivot, false);
                yield return null;
            }
            SetCurrentIndex(index, pivot);
            if (OnAnimateToPosition != null)
                OnAnimateToPosition(index, duration, delay, pivot, true);
        }

        private void LateUpdate()
        {
            bool rebind = updateInFrames == 0;
            if (updateInFrames >= 0)
                updateInFrames--;
            if (rebind)
                Layout(true);
            else
                UpdateState();
        }

        private void Layout(bool rebindAll)
        {
            if (controller.prefab == null)
                return;
            float height = controller.RowHeight;
            while (rows.Count < visibleCount)
                rows.Add(SScrollerController.MakeRow(controller.prefab, content, OnRowClick));
            while (rows.Count > visibleCount)
            {
                Destroy(rows[rows.Count - 1].gameObject);
                rows.RemoveAt(rows.Count - 1);
            }
            int first = Mathf.Clamp(currentIndex - Mathf.RoundToInt(pivot * (visibleCount - 1)), 0, Mathf.Max(0, controller.count - visibleCount));
            parentSize = new Vector2((controller.prefab.transform as RectTransform).rect.width, visibleCount * height);
            for (int i = 0; i < rows.Count; i++)
            {
                RectTransform rect = rows[i].transform as RectTransform;
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -i * height);
                rows[i].gameObject.SetActive(first + i < controller.count);
                if ((rebindAll || first != firstIndex) && first + i < controller.count)
                    rows[i].OnItemIndexChanged(first + i);
            }
            firstIndex = first;
            UpdateState();
        }

        private void UpdateState()
        {
            State newState = State.Disabled;
            if (currentIndex >= 0 && currentIndex < controller.count && controller.PlaceOf(currentIndex) != 0)
                newState = controller.PlaceOf(currentIndex) < 0 ? State.Top : State.Bottom;
            if (newState == state)
            {
                content.gameObject.SetActive(state != State.Disabled);
                return;
            }
            State prevState = state;
            state = newState;
            if (newState != State.Disabled)
            {
                float y = newState == State.Top ? 1 : 0;
                content.anchorMin = new Vector2(0, y);
                content.anchorMax = new Vector2(1, y);
                content.pivot = new Vector2(0.5f, y);
                content.anchoredPosition = Vector2.zero;
                content.sizeDelta = new Vector2(0, parentSize.y);
            }
            content.gameObject.SetActive(newState != State.Disabled);
            // Rows that were out of the hierarchy while the footer was hidden show their data again.
            if (prevState == State.Disabled)
            {
                for (int i = 0; i < rows.Count && firstIndex + i < controller.count; i++)
                    rows[i].OnItemIndexChanged(firstIndex + i);
            }
            if (OnStateChanged != null)
                OnStateChanged(newState, prevState);
        }

        private void OnRowClick(SScrollItem row)
        {
            if (OnItemClick != null)
                OnItemClick(row, firstIndex + rows.IndexOf(row));
        }

        public enum State
        {
            Disabled,
            Bottom,
            Top
        }
    }
}
