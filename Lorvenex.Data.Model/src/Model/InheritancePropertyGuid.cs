/*
 * Exposes one Guid value read from the parent collection's back data value and written to a
 * current data value, with a default fixed at construction as fallback. The protected overrides
 * supply a DataValueGuid and fill a given data value on merge or reset.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Model
{
    public class InheritancePropertyGuid : InheritanceProperty
    {
        /// <summary>
        /// Set only in the constructor and never validated.
        /// </summary>
        public Guid DefaultValue { get; private set; }
        public InheritancePropertyGuid(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, Guid defaultValue) : base(parentCollection, identifier) { DefaultValue = defaultValue; }

        public Guid Value
        {
            get
            {
                // When no back value exists the lookup yields null, and the default is logged and
                // returned.
                DataValueGuid propertyDataValueT = ParentCollection.GetBackProperty<DataValueGuid>(Identifier);
                if(propertyDataValueT == null)
                {
                    ModelGuard.LogReturnDefaultValue(this);
                    return DefaultValue;
                }

                return propertyDataValueT.Value;
            }
            set
            {
                DataValueGuid dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueGuid>(this, Identifier);

                dataValue.Value = value;
                // Only the base change hook runs; unlike the enum and float setters, no subscriber
                // check or RaisePropertyChanged call is made.
                OnPropertyChanged("Value");
            }
        }
        protected override DataValueBase CreatePropertyInternal()
        {
            return new DataValueGuid();
        }

        protected override void OnMerge(DataValueBase property, StandardFascadeMergeType type)
        {
            ((DataValueGuid)property).Value = Value;
        }

        /// <summary>
        /// Returns true after writing the default, which reports the reset as done.
        /// </summary>
        protected override bool OnSetDefault(DataValueBase property)
        {
            ((DataValueGuid)property).Value = DefaultValue;
            return true;
        }

    }
}
