/*
 * Holds a single-precision number with an optional inclusive range. It reads the number from the
 * parent collection's back data value, with a default fallback, and writes it to a current data
 * value. GetValue and SetValue take an optional root collection and pick the matching
 * parent-collection overload; the Value property calls both without a root. Range checks run
 * before anything is written, and each accepted write notifies subscribers and then the base
 * change hook.
 */
using System;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Model
{
    public class InheritancePropertyFloat : InheritanceProperty
    {
        /// <summary>
        /// DefaultValue is not checked against MinValue or MaxValue, so it can lie outside the
        /// range and still be returned by GetValue or written by OnSetDefault.
        /// </summary>
        public float DefaultValue {get; set;}
        /// <summary>
        /// A null bound leaves that side of the range open.
        /// </summary>
        public float? MinValue
        {
            get;
            set;
        }
        public float? MaxValue
        {
            get;
            set;
        }

        public InheritancePropertyFloat(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, float defaultValue)
            : base(parentCollection, identifier)
        {
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// Chains to the three-argument constructor for the default, then stores the bounds; a
        /// minValue greater than maxValue is not rejected.
        /// </summary>
        public InheritancePropertyFloat(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, float defaultValue, float? minValue, float? maxValue)
            : this(parentCollection, identifier, defaultValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public virtual float Value
        {
            get
            {
                return GetValue(null);
            }
            set
            {
                SetValue(value, null);
            }
        }


        public float GetValue(DataValueCollectionBase<DataValueBase> root)
        {
            DataValueFloat propertyDataValueT;
            // A null root reads from the parent collection's own back property; otherwise the
            // lookup is made relative to root.
            if(root == null)
            {
                propertyDataValueT = ParentCollection.GetBackProperty<DataValueFloat>(Identifier);
            }
            else
            {
                propertyDataValueT = ParentCollection.GetBackProperty<DataValueFloat>(Identifier, root);
            }
            
            if(propertyDataValueT == null)
            {
                ModelGuard.LogReturnDefaultValue(this);
                return DefaultValue;
            }

            return propertyDataValueT.Value;
        }

        public void SetValue(float value, DataValueCollectionBase<DataValueBase> root)
        {
            // Bounds are inclusive: with MinValue 0 and MaxValue 1, a value of 1.0 is accepted and
            // 1.5 throws. A NaN value passes both checks because every comparison with NaN is
            // false.
            if (MinValue.HasValue && value < MinValue.Value)
            {
                // The throw happens before the data value is fetched or created, so a rejected
                // value leaves nothing written.
                throw new ArgumentOutOfRangeException();
            }
            if (MaxValue.HasValue && value > MaxValue.Value)
            {
                throw new ArgumentOutOfRangeException();
            }

            DataValueFloat dataValue;
            if(root == null)
            {
                dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueFloat>(this, Identifier);
            }
            else
            {
                dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueFloat>(this, Identifier, root);
            }

            dataValue.Value = value;
            // Subscribers are notified only when a handler is attached, while OnPropertyChanged
            // runs on every accepted write.
            if(HasPropertyChangedHandler)
            {
                RaisePropertyChanged(nameof(Value));
            }
            if(root != null)
            {
                OnPropertyChanged("Value", root);
            }
            else
            {
                OnPropertyChanged("Value");
            }
        }
        protected override DataValueBase CreatePropertyInternal()
        {
            return new DataValueFloat();
        }

        /// <summary>
        /// Merge reads through Value, so it always uses the rootless lookup, does not re-check the
        /// range and ignores the merge type.
        /// </summary>
        protected override void OnMerge(DataValueBase property, StandardFascadeMergeType type)
        {
            ((DataValueFloat)property).Value = Value;
        }

        protected override bool OnSetDefault(DataValueBase property)
        {
            ((DataValueFloat)property).Value = DefaultValue;
            return true;
        }

    }
}
