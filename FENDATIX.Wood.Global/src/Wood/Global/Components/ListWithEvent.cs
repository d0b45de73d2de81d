/*
 * A list that raises ItemAdded after an item is stored through its own Add.
 */
using System.Collections.Generic;

namespace FENDATIX.Wood.Global.Components
{
    /// <summary>
    /// List obs. události Addu-prvku do listu
    /// </summary>
    public class ListWithEvent<T> : List<T>
    {
        public delegate void DlgItemAdded(T item);
        public event DlgItemAdded ItemAdded;

        /// <summary>
        /// This Add hides List.Add rather than overriding it, so AddRange, Insert or a
        /// List&lt;T&gt; reference skip the event.
        /// </summary>
        new public void Add(T item)
        {
            base.Add(item);
            if (ItemAdded != null)
                ItemAdded(item);
        }
    }
}
