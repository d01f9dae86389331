/*
 * Sets up expansion tracking through a fluent interface. Each setup call changes a setting on the
 * shared expandable operator and returns the same object for chaining. Editor wraps that operator
 * together with the collection so callers can expand and collapse items.
 */
using System;

namespace This.Data
{
    class DefineNotifyExpandedChanged<T> : IDefineNotifyExpandedChanged<T>
    {
        private ExpandableOperator<T> expandableOperator;
        private ObjectExtensionCollection collection;

        public DefineNotifyExpandedChanged(ExpandableOperator<T> expandableOperator, ObjectExtensionCollection collection)
        {
            this.expandableOperator = expandableOperator;
            this.collection = collection;
        }

        public IDefineNotifyExpandedChanged<T> AutoExpandFirst()
        {
            expandableOperator.AutoExpandFirstItem = true;
            return this;
        }

        public IDefineNotifyExpandedChanged<T> AutoExpand(Func<T, bool> predicate)
        {
            Internal.Guard.ThrowArgumentNullException(predicate);

            expandableOperator.ExpandPredicate = predicate;
            return this;
        }

        public IExpandEditor<T> Editor()
        {
            return new ExpandablePropertyValueGroupEditor<T>(expandableOperator, collection);
        }

        /// <summary>
        /// Turns on upkeep of the operator's flat TreeNodes list; while this is off, expanding and
        /// collapsing leave TreeNodes untouched.
        /// </summary>
        public IDefineNotifyExpandedChanged<T> WithTree()
        {
            expandableOperator.GenerateTreeNodes = true;
            return this;
        }
    }
}
