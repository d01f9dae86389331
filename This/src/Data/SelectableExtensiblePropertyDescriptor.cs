/*
 * Stores a per-item bool through the inherited get/set descriptor and passes every write on to the
 * item's selection operator, so the stored value and the operator's selected set stay in step. The
 * interface methods let the operator read, write and initialise that value on an untyped
 * extension.
 */
using System;

namespace This.Data
{
    /// <summary>
    /// Внутренний декларатор поля над типом коллекции, с возможностью хранения состояний.
    /// </summary>
    internal class SelectableExtensiblePropertyDescriptor<T> : 
        GetSetExtensiblePropertyDescriptor<T, bool>,
        ISelectableExtensiblePropertyDescriptor
    {
        public SelectableExtensiblePropertyDescriptor(string name, bool defaultValue) :
            base(name, defaultValue)
        {
        }

        public SelectableExtensiblePropertyDescriptor(string name, Func<T, bool> defaultValueGetter) :
            base(name, defaultValueGetter)
        {
        }

        protected override void SetValue(ObjectExtension<T> extension, bool value)
        {
            // The value is stored first, and the two-argument SetState then passes
            // delegateToDescriptor false, so the operator does not write back into this
            // descriptor.
            base.SetValue(extension, value);
            var selectorOperator = extension.GetSelectorOperator();
            if (selectorOperator != null)
                selectorOperator.SetState(extension, value);
        }

        bool ISelectableExtensiblePropertyDescriptor.IsSelected(object extension)
        {
            return (bool)GetValue(extension);
        }
        
        void ISelectableExtensiblePropertyDescriptor.SetSelected(object extension, bool value)
        {
            SetValue(extension, value);
        }

        /// <summary>
        /// Called while an item is being set up. A true value is pushed into the operator. A false
        /// value becomes true only when the operator auto-selects and nothing is selected yet; that
        /// SetValue then reaches the operator through the override above.
        /// </summary>
        void ISelectableExtensiblePropertyDescriptor.InitSelected(object extension)
        {
            var extension_target = (ObjectExtension<T>)extension;
            var selectorOperator = extension_target.GetSelectorOperator();
            if (selectorOperator == null)
                return;
            bool boolValue = (bool)GetValue(extension_target);
            if (boolValue)
            {
                selectorOperator.SetState(extension_target, boolValue);
                return;
            }

            if (!boolValue && selectorOperator.AutoSelectFirstItem && !selectorOperator.HasSelectedItems)
            {
                SetValue(extension_target, true);
            }
        }
    }
}
