/*
 * Declares the selection contract that editors and descriptors call without knowing the item type.
 * It also owns the four events and the AutoSelectFirstItem flag that the generic subclass reads.
 * Subclasses raise the events through the protected helpers, which do nothing when no handler is
 * attached.
 */
using System.Collections.Generic;

namespace This.Data
{
    internal abstract class SelectionOperator
    {
        public SelectionOperator()
        {
        }

        public event SelectionEvent Selected;
        public event SelectionEvent Deselected;
        public event SelectionItemsEvent ItemsSelected;
        public event SelectionItemsEvent ItemsDeselected;

        protected void RaiseSelected(object item)
        {
            Selected?.Invoke(this, item);
        }

        protected void RaiseDeselected(object item)
        {
            Deselected?.Invoke(this, item);
        }

        /// <summary>
        /// The overloads are chosen by argument type: a single object goes to Selected or
        /// Deselected, and a sequence goes to the Items events.
        /// </summary>
        protected void RaiseSelected(IEnumerable<object> items)
        {
            ItemsSelected?.Invoke(this, items);
        }

        protected void RaiseDeselected(IEnumerable<object> items)
        {
            ItemsDeselected?.Invoke(this, items);
        }

        /// <summary>
        /// When set, InitSelected selects the first qualifying item it is offered while nothing is
        /// selected.
        /// </summary>
        public bool AutoSelectFirstItem { get; set; }

        public abstract bool HasSelectedItems { get; }
        public abstract IEnumerable<IObjectExtension> SelectedExtendedItems { get; }

        public abstract bool GetState(IObjectExtension item);
        public abstract void SetState(IObjectExtension item, bool state);
        public abstract void SetState(IObjectExtension item, bool state, bool delegateToDescriptor);

        public abstract void SetState(IEnumerable<IObjectExtension> selectItems, IEnumerable<IObjectExtension> deselectItems);
        public abstract void SetState(IEnumerable<IObjectExtension> selectItems, IEnumerable<IObjectExtension> deselectItems,
               bool raisenotify, bool raiseselected, bool delegateToDescriptor);

        public abstract void InitSelected(IObjectExtension item);
    }
}
