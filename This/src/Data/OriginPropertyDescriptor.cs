/*
 * Wraps a property descriptor of the extended object T so that the property can be read and
 * written through its ObjectExtension<T> wrapper. Reads and writes unwrap the extension to its
 * Origin object and forward to the Origin descriptor. Along the way the value passes through an
 * optional converter and through validators that can reject it before the write. After a write,
 * change callbacks run, PropertyChanged is raised and the validation errors are refreshed. Both
 * the behavior and the extension's own descriptor can supply change callbacks.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using This.Internal;

namespace This.Data
{
    /// <summary>
    /// Representa un descriptor de propiedad que wrapea otro descriptor de
    /// propiedad de origen.
    /// </summary>
    /// <typeparam name="T">Tipo de datos extendido.</typeparam>
    internal class OriginPropertyDescriptor<T> : PropertyDescriptor, IOriginPropertyDescriptor, IOriginPropertyDescriptorSource
    {
        /// <summary>
        /// Holds a value that a rejecting validator refused, so the screen keeps showing what the
        /// user typed. It is kept per component, so each component of this property keeps its own.
        /// </summary>
        private readonly ConditionalWeakTable<object, StrongBox<object>> invalidedValues = new ConditionalWeakTable<object, StrongBox<object>>();

        /// <summary>
        /// The descriptor that actually reads and writes the property on T; SetOriginDescriptor can
        /// replace it, but Name stays the one taken from the first origin in the constructor.
        /// </summary>
        public PropertyDescriptor Origin { get; private set; }

        /// <summary>
        /// Obtiene el comportamiento del valor de la propiedad asociada a este descriptor.
        /// </summary>
        public PropertyValueBehavior PropertyValueBehavior { get; private set; }

        public OriginPropertyDescriptor(PropertyDescriptor origin, PropertyValueBehavior behavior)
            : base(origin.Name, null)
        {
            Origin = origin;
            PropertyValueBehavior = behavior;
        }

        /// <summary>
        /// Components passed to this descriptor are ObjectExtension&lt;T&gt; wrappers, not T
        /// itself; GetExtension casts to that type and throws InvalidCastException for anything
        /// else.
        /// </summary>
        public override Type ComponentType { get { return typeof(ObjectExtension<T>); } }

        public override bool IsReadOnly { get { return Origin.IsReadOnly; } }

        /// <summary>
        /// When a converter is set, consumers see the converter's output type rather than the
        /// origin property's type.
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                if (PropertyValueBehavior != null && PropertyValueBehavior.ValueConverter != null)
                {
                    return PropertyValueBehavior.ValueConverter.PropertyType;
                }
                else
                {
                    return Origin.PropertyType;
                }
            }
        }

        public override bool CanResetValue(object component)
        {
            return Origin.CanResetValue(GetOrigin(component));
        }

        public override object GetValue(object component)
        {
            StrongBox<object> invalided;
            // A value rejected by a validator is stored after ConvertBack, so it is in the
            // origin's type and gets converted forward below just like a value read from the
            // origin.
            object outValue = invalidedValues.TryGetValue(component, out invalided) ? invalided.Value : Origin.GetValue(GetOrigin(component));
            if (PropertyValueBehavior != null && PropertyValueBehavior.ValueConverter != null)
            {
                outValue = PropertyValueBehavior.ValueConverter.Convert(outValue);
            }
            return outValue;
        }

        /// <summary>
        /// Resetting drops any rejected value held for this component and clears this property's
        /// validation errors.
        /// </summary>
        public override void ResetValue(object component)
        {
            Origin.ResetValue(GetOrigin(component));
            invalidedValues.Remove(component);
            GetExtension(component).SetValidationError(this, Name, null);
        }

        public override void SetValue(object component, object value)
        {
            if (PropertyValueBehavior != null && PropertyValueBehavior.ValueConverter != null)
            {
                value = PropertyValueBehavior.ValueConverter.ConvertBack(value);
            }
            // Any earlier rejected value is dropped first, so a new attempt starts from the
            // origin's real value.
            var extension = GetExtension(component);
            var origin = extension.Origin;
            invalidedValues.Remove(component);
            // Rejecting validators run before the write; if any fails, errors are tagged with this
            // property's name, the value is kept for display and the origin is left unchanged.
            if (PropertyValueBehavior != null && PropertyValueBehavior.HasValidatorsWithReject)
            {
                var result = new ValidationResult(PropertyValueBehavior.ValidatorsWithReject.Select((v) => v.Validate(origin, value, Origin)));
                if (result != null && !result.IsValid)
                {
                    result.Errors.ForEach((e) => { e.PropertyName = Name; });
                }
                extension.SetValidationError(this, Name, result, true);
                if (result != null && !result.IsValid)
                {
                    invalidedValues.Add(component, new StrongBox<object>(value));
                    return;
                }
            }
            var descriptor = GetDescriptor(component);
            // The old value is read only when some callback will receive it; otherwise null is
            // passed along and the extra origin read is skipped.
            bool optCallbacks = descriptor?.HasChangeCallbacks ?? false;
            bool callbacks = (PropertyValueBehavior != null && PropertyValueBehavior.HasChangeCallbacks) || optCallbacks;
            var oldValue = callbacks ? Origin.GetValue(origin) : null;
            Origin.SetValue(origin, value);
            // Behavior callbacks run before the descriptor's callbacks, and both run after the
            // origin holds the new value.
            if (callbacks && PropertyValueBehavior != null)
            {
                PropertyValueBehavior.ChangeCallbacks.ForEach((c) => c.Notify(origin, Name, value, oldValue));
            }
            if (optCallbacks)
            {
                descriptor.ChangeCallbacks.ForEach((c) => c.Notify(origin, Name, value, oldValue));
            }
            extension?.RaisePropertyChanged(Name);
            // Non-rejecting validators run after the write, so a value they flag is still stored;
            // with no such validators the property's errors are cleared.
            if (PropertyValueBehavior != null && PropertyValueBehavior.HasValidators)
            {
                var result = new ValidationResult(PropertyValueBehavior.Validators.Select((v) => v.Validate(origin, value, Origin)));
                if (result != null && !result.IsValid)
                {
                    result.Errors.ForEach((e) => { e.PropertyName = Name; });
                }
                extension.SetValidationError(this, Name, result);
            }
            else
            {
                extension.SetValidationError(this, Name, null);
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            return Origin.ShouldSerializeValue(GetOrigin(component));
        }

        private T GetOrigin(object extension)
        {
            return GetExtension(extension).Origin;
        }

        private ObjectExtension<T> GetExtension(object extension)
        {
            return (ObjectExtension<T>)extension;
        }

        private ObjectExtensionDescriptor<T> GetDescriptor(object extension)
        {
            return ((ObjectExtension<T>)extension).Descriptor;
        }

        public void SetOriginDescriptor(PropertyDescriptor originDescriptor)
        {
            this.Origin = originDescriptor;
        }

        public PropertyDescriptor GetOriginDescriptor()
        {
            return Origin;
        }

        public PropertyDescriptor GetOuterDescriptor()
        {
            return this;
        }
    }
}
