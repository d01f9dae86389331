/*
 * Sets up selection tracking through a fluent interface. The methods write the auto-select flag
 * and a selection predicate on one shared selection operator, and Editor asks that operator for an
 * editor over the collection.
 */
using System;

namespace This.Data
{
    class DefineNotifySelectionChanged<T> : IDefineNotifySelectionChanged<T>
    {
        private SelectionOperator<T> selectionOperator;
        private ObjectExtensionCollection collection;

        public DefineNotifySelectionChanged(SelectionOperator<T> notify, ObjectExtensionCollection collection)
        {
            selectionOperator = notify;
            this.collection = collection;
        }

        public IDefineNotifySelectionChanged<T> AutoSelectFirst()
        {
            selectionOperator.AutoSelectFirstItem = true;
            return this;
        }

        /// <summary>
        /// Every predicate-setting overload overwrites SelectPredicate, so only the last predicate
        /// given is kept. This overload also turns on auto-select of the first item.
        /// </summary>
        public IDefineNotifySelectionChanged<T> AutoSelectFirst(Func<T, bool> predicate)
        {
            Internal.Guard.ThrowArgumentNullException(predicate);

            selectionOperator.SelectPredicate = predicate;
            selectionOperator.AutoSelectFirstItem = true;
            return this;
        }

        public IDefineNotifySelectionChanged<T> AutoSelectFirst<ItemType>()
        {
            // Matches only non-null items whose runtime type is ItemType or derives from or
            // implements it. For example, with ItemType an interface, any item whose class
            // implements it matches.
            selectionOperator.SelectPredicate = i =>
            {
                return null != i && typeof(ItemType).IsAssignableFrom(i.GetType());
            };
            selectionOperator.AutoSelectFirstItem = true;
            return this;
        }

        /// <summary>
        /// Unlike the AutoSelectFirst overloads, this leaves the auto-select flag as it was.
        /// </summary>
        public IDefineNotifySelectionChanged<T> AutoSelect(Func<T, bool> predicate)
        {
            Internal.Guard.ThrowArgumentNullException(predicate);

            selectionOperator.SelectPredicate = predicate;
            return this;
        }

        public ISelectEditor<T> Editor()
        {
            return selectionOperator.CreateEditor(collection);
        }
    }
}
