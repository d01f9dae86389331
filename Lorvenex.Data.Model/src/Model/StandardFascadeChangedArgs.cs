/*
 * Carries the data for a standard-fascade change event in one of two shapes. The first two
 * constructors describe a single property change and leave ChangedGuid null. That data is the
 * fascade, standard, property, owning item, collection and property name, plus an optional old
 * value. The Guid constructor describes a coarse change keyed by a StandardFascadeChangeGuids
 * value and leaves every other member null.
 */
using System;

namespace Lorvenex.Data.Model
{
    #region EventsArgs
    public class StandardFascadeChangedArgs : EventArgs
    {
        public StandardFascade StandardFascade { get; }
        public Standard Standard { get; }
        public InheritanceProperty InheritanceProperty { get; }
        public InheritanceFascadeBase FascadeItem { get; }
        public InheritancePropertyCollection InheritancePropertyCollection { get; }
        public string PropertyName { get; }
        /// <summary>
        /// Only OldValue has a public setter, so a handler can fill or replace it after
        /// construction. It is null unless the old-value constructor or a setter supplied it.
        /// </summary>
        public object OldValue { get; set; }
        public Guid? ChangedGuid { get; }

        public StandardFascadeChangedArgs(StandardFascade standardFascade, Standard standard, InheritanceProperty property, InheritanceFascadeBase item, InheritancePropertyCollection propertyCollection, string propertyName)
        {
            StandardFascade = standardFascade;
            Standard = standard;
            InheritanceProperty = property;
            this.FascadeItem = item;
            InheritancePropertyCollection = propertyCollection;
            this.PropertyName = propertyName;
        }

        public StandardFascadeChangedArgs(StandardFascade standardFascade, Standard standard, InheritanceProperty property, InheritanceFascadeBase item, InheritancePropertyCollection propertyCollection, string propertyName, object oldValue)
        {
            StandardFascade = standardFascade;
            Standard = standard;
            InheritanceProperty = property;
            this.FascadeItem = item;
            InheritancePropertyCollection = propertyCollection;
            this.PropertyName = propertyName;
            this.OldValue = oldValue;
        }

        public StandardFascadeChangedArgs(StandardFascade standardFascade, Guid changedGuid)
        {
            StandardFascade = standardFascade;
            ChangedGuid = changedGuid;
        }
    }
    #endregion
}
