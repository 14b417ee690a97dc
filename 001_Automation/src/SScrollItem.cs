using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI.SmartScroller
{
    /// <summary>
    /// A row of an SScrollerController list (or of an SScrollerItemFocus footer). Rows are reused, so a
    /// row shows whatever index it is bound to last.
    /// </summary>
    public abstract class SScrollItem : MonoBehaviour
    {
        /// <summary>Called when the row is bound to an index, or asked to show that index again: the row shows its data.</summary>
        public abstract void OnItemIndexChanged(int newIndex);
    }
}
