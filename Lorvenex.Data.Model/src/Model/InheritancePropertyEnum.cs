/*
 * Holds an enumerated choice drawn from a UserType. Reads come from the parent collection's back
 * data value, with a fixed default as fallback. Writes go to a current data value, optionally
 * under a given root collection. Data values created for this property are tagged with the
 * UserType, so they carry the set of allowed values. After each write, subscribed change handlers
 * are notified first and then the base change hook runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Model
{
    ///<summary>
    ///Property that describes and holds the value. 
    ///</summary>
    public class InheritancePropertyEnum : InheritanceProperty
    {
        public UserTypeValue DefaultValue {get; set;}

        ///<summary>
        ///Shows all the supported values for the property 
        ///</summary>
        public UserType ValueCollection {get; private set;}

        /// <summary>
        /// Neither argument is checked, and defaultValue is not tested against valueCollection
        /// here.
        /// </summary>
        public InheritancePropertyEnum(InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, UserType valueCollection, UserTypeValue defaultValue)
            : base(parentCollection, identifier)
        {
            ValueCollection = valueCollection;
            DefaultValue = defaultValue;
        }

        ///<summary>
        ///Holds the value. 
        ///</summary>
        public virtual UserTypeValue Value
        {
            get
            {
                DataValueEnum propertyDataValueT = ParentCollection.GetBackProperty<DataValueEnum>(Identifier);
                if(propertyDataValueT == null)
                {
                    ModelGuard.LogReturnDefaultValue(this);
                    return DefaultValue;
                }

                return propertyDataValueT.Value;
            }
            set
            {
                // Plain assignment goes through SetValue without a root, so it targets the parent
                // collection's own current property.
                SetValue(value, null);
            }
        }

        public void SetValue(UserTypeValue value, DataValueCollectionBase<DataValueBase> root)
        {
            DataValueEnum dataValue = null;
            // With a root, the overload taking root decides where the current property is found or
            // created, while the getter always reads without a root.
            if(root == null)
            {
                dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueEnum>(this, Identifier);
            }
            else
            {
                dataValue = ParentCollection.GetOrCreateCurrentProperty<DataValueEnum>(this, Identifier, root);
            }

            dataValue.Value = value;
            // RaisePropertyChanged is skipped when nothing is subscribed; OnPropertyChanged below
            // still runs in both cases, with root when one was given.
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
            return new DataValueEnum();
        }
        protected override void OnPropertyCreated(DataValueBase property)
        {
            // The base hook runs first and then Type is set, so the new DataValueEnum knows its
            // UserType before any value is assigned.
            base.OnPropertyCreated(property);
            ((DataValueEnum)property).Type = ValueCollection;
        }
        /// <summary>
        /// Copies the getter's result, back value or default, into the given data value; the merge
        /// type is ignored.
        /// </summary>
        protected override void OnMerge(DataValueBase property, StandardFascadeMergeType type)
        {
            ((DataValueEnum)property).Value = Value;
        }

        protected override bool OnSetDefault(DataValueBase property)
        {
            ((DataValueEnum)property).Value = DefaultValue;
            return true;
        }

    }
}
