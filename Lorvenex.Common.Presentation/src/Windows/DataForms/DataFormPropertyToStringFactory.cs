/*
 * Factory that turns any property whose declared type is exactly TValue into a read-only
 * DataFormPropertyToString carrying the optional conversion. Subtypes and the nullable form of
 * TValue do not match.
 */
using System;
using This.Data;
using This.Internal;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyToStringFactory<TValue> : DataFormPropertyFactory
    {
        private Func<TValue, string> toStringAction;

        public Type ValueType { get; private set; }

        /// <summary>
        /// Leaves the conversion null, so created properties fall back to ToString.
        /// </summary>
        public DataFormPropertyToStringFactory()
        {
            this.ValueType = typeof(TValue);
        }

        public DataFormPropertyToStringFactory(Func<TValue, string> toStringAction)
        {
            this.toStringAction = toStringAction;
            this.ValueType = typeof(TValue);
        }

        public override bool CanCreate(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            // Both the descriptor source and its origin descriptor go through Guard before the
            // type comparison.
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(descriptorSource.GetOriginDescriptor());
            return descriptorSource.GetOriginDescriptor().PropertyType == ValueType;
        }

        protected override DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
        {
            return new DataFormPropertyToString<TValue>(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label, this.toStringAction);
        }

        /// <summary>
        /// Sealed as true, so no subclass can make these properties editable.
        /// </summary>
        protected sealed override bool IsReadOnly(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            return true;
        }
    }
}
