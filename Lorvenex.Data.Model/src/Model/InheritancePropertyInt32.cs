/*
 * Holds a 32-bit integer with an optional inclusive range. Reads come from the parent collection's
 * back data value, with a default fallback. Writes are checked against the bounds before they go
 * to a current data value. A value out of range raises a ValidationException whose localized
 * message carries the violated bound.
 */
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Model
{
    public class InheritancePropertyInt32 : InheritanceProperty
    {
        /// <summary>
        /// Fixed at construction and not checked against the bounds, so OnSetDefault can write a
        /// value the setter would reject.
        /// </summary>
        public int DefaultValue {get; private set;}
        public int? MinValue
        {
            get;
            set;
        }
        public int? MaxValue
        {
            get;
            set;
        }

        public InheritancePropertyInt32(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, int defaultValue)
            : base(parentCollection, identifier)
        {
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// maxValue defaults to null, so a caller can give only a lower bound.
        /// </summary>
        public InheritancePropertyInt32(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, int defaultValue, int? minValue, int? maxValue = null)
            : this(parentCollection, identifier, defaultValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public int Value
        {
            get
            {
                DataValueInt32 propertyDataValueT = ParentCollection.GetBackProperty<DataValueInt32>(Identifier);
                if(propertyDataValueT == null)
                {
                    ModelGuard.LogReturnDefaultValue(this);
                    return DefaultValue;
                }

                return propertyDataValueT.Value;
            }
            set
            {
                // Bounds are inclusive: with MinValue 1, setting 1 passes, while 0 throws with the
                // below-minimum message formatted with 1.
                if(MinValue.HasValue && value < MinValue.Value)
                {
                    throw new Validation.ValidationException(string.Format(Resources.Strings.BelowMinValueValidationRuleResult, MinValue.Value));
                }
                if(MaxValue.HasValue && value > MaxValue.Value)
                {
                    throw new Validation.ValidationException(string.Format(Resources.Strings.AboveMaxValueValidationRuleResult, MaxValue.Value));
                }

                // The data value is fetched or created only after both checks pass, so a rejected
                // value writes nothing.
                DataValueInt32 dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueInt32>(this, Identifier);

                dataValue.Value = value;
                // Only the base change hook runs here; no subscriber check is made, as there is in
                // the float setter.
                OnPropertyChanged("Value");
            }
        }
        protected override DataValueBase CreatePropertyInternal()
        {
            return new DataValueInt32();
        }

        /// <summary>
        /// Copies the getter's result, back value or default, without re-checking the range.
        /// </summary>
        protected override void OnMerge(DataValueBase property, StandardFascadeMergeType type)
        {
            ((DataValueInt32)property).Value = Value;
        }

        protected override bool OnSetDefault(DataValueBase property)
        {
            ((DataValueInt32)property).Value = DefaultValue;
            return true;
        }

    }
}
