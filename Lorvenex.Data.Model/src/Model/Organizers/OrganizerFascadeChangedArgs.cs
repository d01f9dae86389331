/*
 * Carries the details of one OrganizerFascade.Changed notification. Which properties are filled
 * depends on the constructor used. The six-argument form describes a property, facade or
 * collection change, and the seven-argument form adds the prior value. The Guid form sets only the
 * facade and ChangedGuid.
 */
using System;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerFascadeChangedArgs : EventArgs
    {
        public OrganizerFascade OrganizerFascade { get; private set; }
        public Organizer Organizer { get; private set; }
        public InheritanceProperty InheritanceProperty { get; private set; }
        public InheritanceFascadeBase FascadeItem { get; private set; }
        public InheritancePropertyCollection InheritancePropertyCollection { get; private set; }
        public string PropertyName { get; private set; }
        /// <summary>
        /// Set only by the constructor that takes oldValue; null otherwise.
        /// </summary>
        public object OldValue { get; private set; }
        /// <summary>
        /// Null unless the Guid constructor was used, so HasValue tells a Guid-only notification
        /// apart from the others.
        /// </summary>
        public Guid? ChangedGuid { get; private set; }

        public OrganizerFascadeChangedArgs(OrganizerFascade organizerFascade, Organizer organizer, InheritanceProperty property, InheritanceFascadeBase item, InheritancePropertyCollection propertyCollection, string propertyName)
        {
            OrganizerFascade = organizerFascade;
            Organizer = organizer;
            InheritanceProperty = property;
            FascadeItem = item;
            InheritancePropertyCollection = propertyCollection;
            PropertyName = propertyName;
        }

        public OrganizerFascadeChangedArgs(OrganizerFascade organizerFascade, Organizer organizer, InheritanceProperty property, InheritanceFascadeBase item, InheritancePropertyCollection propertyCollection, string propertyName, object oldValue)
        {
            OrganizerFascade = organizerFascade;
            Organizer = organizer;
            InheritanceProperty = property;
            FascadeItem = item;
            InheritancePropertyCollection = propertyCollection;
            PropertyName = propertyName;
            OldValue = oldValue;
        }

        /// <summary>
        /// Leaves Organizer, property, item, collection, name and old value null.
        /// </summary>
        public OrganizerFascadeChangedArgs(OrganizerFascade organizerFascade, Guid changeGuid)
        {
            OrganizerFascade = organizerFascade;
            ChangedGuid = changeGuid;
        }
    }
}
