/*
 * Exposes a rectangle as four separate double components backed by one DataValueRect in the parent
 * collection. Each getter looks up the back data value on its own. When none exists, it falls back
 * to the matching field of the default rectangle, or to 0.0 when no default was given. Each setter
 * fetches or creates the current data value, changes only its own component and raises a change
 * under that component's name. Merge and reset copy all four components one at a time.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Model
{
    public class InheritancePropertyRect : InheritanceProperty
    {
        /// <summary>
        /// May be null, in which case every getter and OnSetDefault use 0.0 for all components.
        /// </summary>
        public DataValueRect DefaultValue { get; private set; }
        public InheritancePropertyRect(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, DataValueRect defaultValue) : base(parentCollection, identifier) { DefaultValue = defaultValue; }

        public virtual double X
        {
            get
            {
                // The lookup repeats on every read, so reading all four components costs four
                // lookups and can log the default fallback four times.
                DataValueRect propertyDataValueT = ParentCollection.GetBackProperty<DataValueRect>(Identifier);
                if(propertyDataValueT == null)
                {
                    ModelGuard.LogReturnDefaultValue(this);
                    if(DefaultValue == null)
                    {
                        return 0.0;
                    }
                    return DefaultValue.X;
                }

                return propertyDataValueT.X;
            }
            set
            {
                // Only X is written; the other three components of the current data value are left
                // as they are.
                DataValueRect dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueRect>(this, Identifier);

                dataValue.X = value;
                OnPropertyChanged("X");
            }
        }

        public virtual double Y
        {
            get
            {
                DataValueRect propertyDataValueT = ParentCollection.GetBackProperty<DataValueRect>(Identifier);
                if(propertyDataValueT == null)
                {
                    ModelGuard.LogReturnDefaultValue(this);
                    if(DefaultValue == null)
                    {
                        return 0.0;
                    }
                    return DefaultValue.Y;
                }

                return propertyDataValueT.Y;
            }
            set
            {
                // Same pattern as X: a single component changes, and the change is reported under
                // the name "Y".
                DataValueRect dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueRect>(this, Identifier);

                dataValue.Y = value;
                OnPropertyChanged("Y");
            }
        }
        public virtual double Width
        {
            get
            {
                DataValueRect propertyDataValueT = ParentCollection.GetBackProperty<DataValueRect>(Identifier);
                if(propertyDataValueT == null)
                {
                    ModelGuard.LogReturnDefaultValue(this);
                    if(DefaultValue == null)
                    {
                        return 0.0;
                    }
                    return DefaultValue.Width;
                }

                return propertyDataValueT.Width;
            }
            set
            {
                DataValueRect dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueRect>(this, Identifier);

                dataValue.Width = value;
                OnPropertyChanged("Width");
            }
        }

        public virtual double Height
        {
            get
            {
                DataValueRect propertyDataValueT = ParentCollection.GetBackProperty<DataValueRect>(Identifier);
                if(propertyDataValueT == null)
                {
                    ModelGuard.LogReturnDefaultValue(this);
                    if(DefaultValue == null)
                    {
                        return 0.0;
                    }
                    return DefaultValue.Height;
                }

                return propertyDataValueT.Height;
            }
            set
            {
                DataValueRect dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueRect>(this, Identifier);

                dataValue.Height = value;
                // Notifications carry the component name rather than "Value", unlike the other
                // inheritance properties.
                OnPropertyChanged("Height");
            }
        }

        protected override DataValueBase CreatePropertyInternal()
        {
            return new DataValueRect();
        }
        /// <summary>
        /// Each component is read through its getter, which repeats the lookup. With no back value
        /// and a null default, the given rectangle becomes 0, 0, 0, 0. The merge type is ignored.
        /// </summary>
        protected override void OnMerge(DataValueBase property, StandardFascadeMergeType type)
        {
            DataValueRect rect = (DataValueRect)property;
            rect.X = X;
            rect.Y = Y;
            rect.Width = Width;
            rect.Height = Height;
        }

        protected override bool OnSetDefault(DataValueBase property)
        {
            DataValueRect rect = (DataValueRect)property;
            // Components are copied one by one, so the default rectangle is only read and is never
            // itself stored into the given data value.
            if(DefaultValue != null)
            {
                rect.X = DefaultValue.X;
                rect.Y = DefaultValue.Y;
                rect.Width = DefaultValue.Width;
                rect.Height = DefaultValue.Height;
            }
            else
            {
                rect.X = 0.0;
                rect.Y = 0.0;
                rect.Width = 0.0;
                rect.Height = 0.0;
            }

            // Returns true in both branches, so a null default still counts as a completed reset.
            return true;
        }
    }
}
