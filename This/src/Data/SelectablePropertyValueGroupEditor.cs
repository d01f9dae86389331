/*
 * Presents a selection operator's selected set as a bool-valued group editor. Reads come straight
 * from the operator's set. The Select, Deselect and SelectOnly methods hand items to the inherited
 * SetValue, and the OnSetValue overrides here turn values into operator SetState calls with
 * descriptor sync enabled. The operator keeps this editor in its list and calls RaiseChanged after
 * a change it reports, which fires PropertyChanged for the three derived properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using This.Internal;

namespace This.Data
{
    internal class SelectablePropertyValueGroupEditor<T> : PropertyValueGroupEditor<
        T, bool>,
        ISelectEditor<T>,
        INotifyPropertyChanged,
        ISelectEditorInternal<T>
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Shared with the operator that created this editor. The selected set lives only in the
        /// operator, so this editor holds no selection state of its own.
        /// </summary>
        private SelectionOperator<T> selectionOperator;

        public SelectablePropertyValueGroupEditor(SelectionOperator<T> selectionOperator, ObjectExtensionCollection collection) : base(collection)
        {
            this.selectionOperator = selectionOperator;
        }

        /// <summary>
        /// Выбранный объект. Если выбрано несколько, вернет первый.
        /// </summary>
        public T SelectedItem
        {
            // Items enumerates the operator's HashSet, which has no defined order, so with several
            // items selected this is not necessarily the earliest one selected. The result is
            // default when nothing is selected.
            get { return Items.FirstOrDefault(); }
        }

        /// <summary>
        /// Выбранный объект. Если выбрано несколько, вернет первый.
        /// </summary>
        public IObjectExtension SelectedExtendedItem
        {
            get { return ExtendedItems.FirstOrDefault(); }
        }

        /// <summary>
        /// Возвращает значение True, если выбран хотя бы один объект.
        /// </summary>
        public bool HasSelectedItems
        {
            get { return Items.Any(); }
        }
        /// <summary>
        /// Все выбранный объекты
        /// </summary>
        public override IEnumerable<T> Items
        {
            get { return selectionOperator.SelectedItems; }
        }
        public override IEnumerable<IObjectExtension> ExtendedItems
        {
            get { return selectionOperator.SelectedExtendedItems; }
        }
        /// <summary>
        /// Снимает с всех объектов выделение.
        /// </summary>
        public void DeselectAll()
        {
            // The Any check skips an empty call. ExtendedItems is the operator's live set, and the
            // list-based OnSetValue copies it with ToList before deselecting, so removals do not
            // disturb the enumeration.
            if (ExtendedItems.Any())
            {
                SetValue(ExtendedItems, false);
            }
        }
        /// <summary>
        /// Снимает с выбранного объекта выделение.
        /// </summary>
        /// <param name="items">Объект, выделение которого необходимо снять.</param>
        public void Deselect(IEnumerable<T> items)
        {
            SetValue(items, false);
        }

        public void Deselect(IEnumerable<IObjectExtension> items)
        {
            SetValue(items, false);
        }

        public void Deselect(T item)
        {
            Guard.ThrowArgumentNullException(item);
            // A single item is wrapped as a one-element sequence so that it takes the same batch
            // path as the list overloads.
            Deselect(item.AsEnumerable());
        }

        public void Deselect(IObjectExtension item)
        {
            Guard.ThrowArgumentNullException(item);
            Deselect(item.AsEnumerable());
        }

        /// <summary>
        /// Выделяет все выбранные объекты.
        /// </summary>
        public void Select(IEnumerable<T> items)
        {
            Guard.ThrowArgumentNullException(items);
            SetValue(items, true);
        }

        public void Select(IEnumerable<IObjectExtension> items)
        {
            Guard.ThrowArgumentNullException(items);
            SetValue(items, true);
        }


        /// <summary>
        /// Выделяет выбранный объект.
        /// </summary>
        /// <param name="item">Объект, который необходимо выделить.</param>
        public void Select(T item)
        {
            Guard.ThrowArgumentNullException(item);
            Select(item.AsEnumerable());
        }

        public void Select(IObjectExtension item)
        {
            Guard.ThrowArgumentNullException(item);
            Select(item.AsEnumerable());
        }

        public void SelectOnly(T item)
        {
            Guard.ThrowArgumentNullException(item);
            SelectOnly(item.AsEnumerable());
        }

        public void SelectOnly(IObjectExtension item)
        {
            Guard.ThrowArgumentNullException(item);
            SelectOnly(item.AsEnumerable());
        }

        public void SelectOnly(IEnumerable<T> items)
        {
            Guard.ThrowArgumentNullException(items);
            // Items is copied to a list first, so the snapshot cannot shift during the deselect
            // pass. Example: asking for {A,B} while {B,C} is selected deselects C, then selects A
            // and B, and B simply stays selected.
            var deselect_items = Items.ToList().Where(i => !items.Contains(i)).ToList();
            SetValue(deselect_items, false);
            SetValue(items, true);
        }

        public void SelectOnly(IEnumerable<IObjectExtension> items)
        {
            Guard.ThrowArgumentNullException(items);
            var deselect_items = ExtendedItems.ToList().Where(i => !items.Contains(i)).ToList();
            SetValue(deselect_items, false);
            SetValue(items, true);
        }

        /// <summary>
        /// Anything that does not implement IObjectExtensionInternal is rejected with
        /// IndexOutOfRangeException. Passing true as delegateToDescriptor makes the operator also
        /// update the item's selectable descriptor value.
        /// </summary>
        protected override void OnSetValue(IObjectExtension extension, bool value)
        {
            var internalExtension = extension as IObjectExtensionInternal;
            if (extension is IObjectExtensionInternal == false)
            {
                throw new IndexOutOfRangeException();
            }
            var selectorOperator = internalExtension.GetSelectorOperator();
            selectorOperator?.SetState(extension, value, true);
        }

        /// <summary>
        /// An item with no selector operator reads as not selected rather than failing.
        /// </summary>
        protected override bool OnGetValue(IObjectExtension extension)
        {
            var internalExtension = extension as IObjectExtensionInternal;
            if (extension is IObjectExtensionInternal == false)
            {
                throw new IndexOutOfRangeException();
            }
            var selectorOperator = internalExtension.GetSelectorOperator();
            if (selectorOperator == null)
            {
                return false;
            }
            else
            {
                return selectorOperator.GetState(extension);
            }
        }

        /// <summary>
        /// Every item is assumed to share the first item's operator, and a null or empty sequence
        /// does nothing. The value decides which of the two lists is filled. The operator then
        /// raises the batch event and, if anything changed, one notification for the whole set
        /// rather than one per item.
        /// </summary>
        protected override void OnSetValue(IEnumerable<IObjectExtension> items, bool value)
        {
            if (items == null || !items.Any())
                return;
            var internalExtension = items.FirstOrDefault() as IObjectExtensionInternal;
            if (internalExtension == null)
                throw new IndexOutOfRangeException();
            var selectorOperator = internalExtension.GetSelectorOperator();
            if (selectorOperator == null)
                return;
            var select = value ? items.ToList() : null;
            var deselect = value ? null : items.ToList();
            selectorOperator.SetState(select, deselect, true, true, true);
        }

        /// <summary>
        /// No per-item descriptor is supplied here. The selection state is read and written through
        /// the operator by the overrides above.
        /// </summary>
        protected override ExtensiblePropertyDescriptor GetDescriptor(IObjectExtension extension)
        {
            return null;
        }

        /// <summary>
        /// The three properties are all computed from the operator's set, so each one is announced
        /// after any change.
        /// </summary>
        void ISelectEditorInternal<T>.RaiseChanged()
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedItem)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedExtendedItem)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasSelectedItems)));
        }
    }
}
