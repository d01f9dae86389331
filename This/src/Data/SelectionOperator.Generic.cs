/*
 * Holds the selected items of one collection in a HashSet of extensions, and is where every
 * selection change takes effect. A change adds or removes an item. Depending on its flags, it then
 * calls the notify callback with one reused SelectionArgs, fires the base class events and
 * refreshes every editor created through CreateEditor. When asked, it also writes the matching
 * bool into the item's selectable property descriptor. If that descriptor reports back through the
 * two-argument SetState, the item is already in its new state, so nothing repeats.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace This.Data
{
    internal class SelectionOperator<T> : SelectionOperator
    {
        /// <summary>
        /// The editors made by CreateEditor. They are told to RaiseChanged after each notified
        /// change.
        /// </summary>
        private List<ISelectEditorInternal<T>> editors;
        /// <summary>
        /// The selection itself. Adding an item that is already present has no effect.
        /// </summary>
        private HashSet<IObjectExtension> selectedObjects;
        private Action<SelectionArgs<T>> notify;
        /// <summary>
        /// One instance is reused for every notification. It reads the live set, so handlers see
        /// the current selection rather than a snapshot.
        /// </summary>
        private SelectionArgs<T> selectionArgs;

        /// <summary>
        /// Условия выбор экстендеров
        /// </summary>
        public Func<T, bool> SelectPredicate { get; set; }

        public SelectionOperator(Action<SelectionArgs<T>> notify)
        {
            this.editors = new List<ISelectEditorInternal<T>>();
            this.selectedObjects = new HashSet<IObjectExtension>();
            this.selectionArgs = new SelectionArgs<T>(this);
            this.notify = notify;
        }

        public IEnumerable<T> SelectedItems
        {
            // Each extension is mapped back to its source item and cast to T. The enumeration is
            // lazy and follows the set's order.
            get { return selectedObjects.Select(i => (T)i.GetSourceItem()); }
        }

        public override IEnumerable<IObjectExtension> SelectedExtendedItems
        {
            get
            {
                return selectedObjects;
            }
        }


        public override bool HasSelectedItems
        {
            get { return this.selectedObjects.Count > 0; }
        }

        internal ISelectEditor<T> CreateEditor(ObjectExtensionCollection collection)
        {
            var editor = new SelectablePropertyValueGroupEditor<T>(this, collection);
            this.editors.Add(editor);
            return editor;
        }

        /// <summary>
        /// With auto-select on and nothing selected yet, the first item offered that passes
        /// SelectPredicate is selected, or any item when there is no predicate. With auto-select
        /// off, the second block selects every item that matches the predicate. Example:
        /// auto-select on, no predicate, items A then B arrive; A is selected, and B is not because
        /// the set is no longer empty.
        /// </summary>
        public override void InitSelected(IObjectExtension item)
        {
            if (item == null)
                return;
            var extension = item;

            if (!HasSelectedItems && AutoSelectFirstItem)
            {
                if (SelectPredicate != null)
                {
                    if (SelectPredicate((T)extension.GetSourceItem()))
                    {
                        this.SelectItem(extension, true, true, true);
                    }
                }
                else
                {
                    this.SelectItem(extension, true, true, true);
                }
            }

            if (!HasSelectedItems && AutoSelectFirstItem || !AutoSelectFirstItem)
            {
                if (SelectPredicate != null && SelectPredicate((T)extension.GetSourceItem()))
                {
                    this.SelectItem(extension, true, true, true);
                }
            }
        }
        public override bool GetState(IObjectExtension item)
        {
            if (item == null)
                return false;
            return selectedObjects.Contains(item);
        }

        public override void SetState(IObjectExtension item, bool state)
        {
            if (item == null)
                return;
            this.SetState(item, state, false);
        }

        /// <summary>
        /// delegateToDescriptor decides whether the item's selectable descriptor is also updated. A
        /// single-item change raises notify, Selected or Deselected, and the editor refresh at
        /// once.
        /// </summary>
        public override void SetState(IObjectExtension item, bool state, bool delegateToDescriptor)
        {
            if (item == null)
                return;
            if (state)
            {
                this.SelectItem(item, true, true, delegateToDescriptor);
                return;
            }
            this.DeselectItem(item, true, true, delegateToDescriptor);
        }

        /// <summary>
        /// Items are changed quietly one by one. The batch event then fires for each non-null list
        /// even if nothing in it changed. Notify and the editor refresh run once, and only when
        /// raisenotify is set and at least one item actually changed. Example: selecting {A,B}
        /// while A is already selected adds only B, passes {A,B} to ItemsSelected and calls notify
        /// once.
        /// </summary>
        public override void SetState(IEnumerable<IObjectExtension> selectItems, IEnumerable<IObjectExtension> deselectItems,
               bool raisenotify, bool raiseselected, bool delegateToDescriptor)
        {
            bool selection_raised = false;
            if (selectItems != null)
            {
                foreach (var i in selectItems)
                {
                    if (SelectItem(i, false, false, delegateToDescriptor))
                        selection_raised = true;
                }
                if (raiseselected)
                {
                    RaiseSelected(selectItems);
                }
            }

            if (deselectItems != null)
            {
                foreach (var i in deselectItems)
                {
                    if (DeselectItem(i, false, false, delegateToDescriptor))
                        selection_raised = true;
                }
                if (raiseselected)
                {
                    RaiseDeselected(deselectItems);
                }
            }

            if (raisenotify && selection_raised)
            {
                if (notify != null)
                {
                    notify(this.selectionArgs);
                }
            }

            if (raisenotify && selection_raised)
            {
                this.editors.ForEach(e => e.RaiseChanged());
            }
        }

        /// <summary>
        /// The short form notifies and syncs descriptors but fires neither the single-item nor the
        /// batch events.
        /// </summary>
        public override void SetState(IEnumerable<IObjectExtension> selectItems, IEnumerable<IObjectExtension> deselectItems)
        {
            this.SetState(selectItems, deselectItems, true, false, true);
        }


        /// <summary>
        /// Returns true only when the set actually changed. The descriptor sync still runs for an
        /// item that was already selected, so a descriptor value that disagrees with the set is
        /// brought into line.
        /// </summary>
        private bool SelectItem(IObjectExtension item, bool raisenotify, bool raiseselected, bool delegateToDescriptor)
        {
            bool result = false;
            if (!selectedObjects.Contains(item))
            {
                result = true;
                selectedObjects.Add(item);
                if (raisenotify && notify != null)
                {
                    notify(this.selectionArgs);
                }

                if (raiseselected)
                {
                    RaiseSelected(item);
                }

                if (raisenotify)
                {
                    this.editors.ForEach(e => e.RaiseChanged());
                }
            }

            if (delegateToDescriptor)
            {
                // The descriptor is cast to the internal interface, so each extension passed here
                // needs such a descriptor. The value is written only when it differs, and the
                // write happens after the set has already been updated.
                var descriptor = (IObjectExtensionDescriptorInternal)item.GetDescriptor();
                if (descriptor.SelectablePropertyDescriptor != null)
                {
                    if (!descriptor.SelectablePropertyDescriptor.IsSelected(item))
                    {
                        descriptor.SelectablePropertyDescriptor.SetSelected(item, true);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Removal counterpart of SelectItem. Returns false when the item was not selected, yet the
        /// descriptor is still set to false if it disagrees.
        /// </summary>
        private bool DeselectItem(IObjectExtension item, bool raisenotify, bool raiseselected, bool delegateToDescriptor)
        {
            bool result = false;
            if (selectedObjects.Contains(item))
            {
                result = true;
                selectedObjects.Remove(item);
                if (raisenotify && notify != null)
                {
                    notify(this.selectionArgs);
                }

                if (raiseselected)
                {
                    RaiseDeselected(item);
                }

                if (raisenotify)
                {
                    this.editors.ForEach(e => e.RaiseChanged());
                }
            }

            if (delegateToDescriptor)
            {
                var descriptor = (IObjectExtensionDescriptorInternal)item.GetDescriptor();
                if (descriptor.SelectablePropertyDescriptor != null)
                {
                    if (descriptor.SelectablePropertyDescriptor.IsSelected(item))
                    {
                        descriptor.SelectablePropertyDescriptor.SetSelected(item, false);
                    }
                }
            }

            return result;
        }
    }
}
