/*
 * Exposes one date-and-time value that is read from the parent collection's back data value and
 * written to its current data value, falling back to a fixed default when no back value exists.
 * The protected overrides supply the DataValueDateTime type and fill a given data value during
 * merge or reset.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Model
{
    public class InheritancePropertyDateTime : InheritanceProperty
    {
        private DateTime DefaultValue;
        public InheritancePropertyDateTime(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, DateTime defaultValue) : base(parentCollection, identifier) { DefaultValue = defaultValue; }

        public DateTimeOffset Value
        {
            get
            {
                // A null result means no back value is stored for this identifier, so the default
                // is logged and returned instead.
                DataValueDateTime propertyDataValueT = ParentCollection.GetBackProperty<DataValueDateTime>(Identifier);
                if(propertyDataValueT == null)
                {
                    ModelGuard.LogReturnDefaultValue(this);
                    // DefaultValue is a DateTime, so it converts implicitly to DateTimeOffset: a
                    // UTC kind gets offset zero, and any other kind gets the local time zone's
                    // offset.
                    return DefaultValue;
                }

                return propertyDataValueT.Value;
            }
            set
            {
                // Writes go to the current property obtained or created through the parent
                // collection, not to the back property the getter reads.
                DataValueDateTime dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueDateTime>(this, Identifier);

                dataValue.Value = value;
                OnPropertyChanged("Value");
            }
        }
        protected override DataValueBase CreatePropertyInternal()
        {
            return new DataValueDateTime();
        }
        /// <summary>
        /// Copies whatever the getter yields, stored back value or default, into the given data
        /// value; the merge type is not consulted.
        /// </summary>
        protected override void OnMerge(DataValueBase property, StandardFascadeMergeType type)
        {
            ((DataValueDateTime)property).Value = Value;
        }

        protected override bool OnSetDefault(DataValueBase property)
        {
            ((DataValueDateTime)property).Value = DefaultValue;
            return true;
        }

    }
}
