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
    public class SScrollItem : MonoBehaviour
    {
        /// <summary>Called when the row is bound to an index, or asked to show that index again. Rows override it to show their data.</summary>
        public virtual void OnItemIndexChanged(int newIndex)
        {
        }
    }
}
