/*
 * Acts as the root of an inheritance tree for a single Organizer. It owns the root property
 * collection, builds the child facades for the tag parameters, the standards list and the devices,
 * and funnels their change notifications into one Changed event. Each notification override raises
 * Changed first and then records the same change through ModelGuard. Root, ancestor and descendant
 * queries all yield only CurrentOrganizer, so nothing is inherited from or passed on to other
 * organizers. Overloads that get no root fall back to CurrentOrganizer, and those that get a
 * generic root cast it to Organizer.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerFascade : InheritanceFascadeRoot
    {
        /// <summary>
        /// Backing field for IsReadOnly; it is written only through the property, so a change
        /// notification follows each write.
        /// </summary>
        private bool _IsReadOnly;

        /// <summary>
        /// Top-level property collection, passed by the parameter and standards facades as their
        /// parent collection.
        /// </summary>
        public InheritancePropertyCollection RootCollection { get; private set; }

        public Organizer CurrentOrganizer { get; private set; }

        public OrganizerParameterFascade Parameter1 { get; private set; }
        public OrganizerParameterFascade Parameter3 { get; private set; }
        public OrganizerParameterFascade Parameter4 { get; private set; }
        public OrganizerParameterFascade Parameter5 { get; private set; }

        public OrganizerParameterStandardsFascade ParameterStandards { get; private set; }

        public OrganizerDevices Devices { get; private set; }

        /// <summary>
        /// Raised for each reported change. Handlers receive this facade plus args describing the
        /// organizer, property, facade item, collection and name involved, or only a Guid.
        /// </summary>
        public event Action<OrganizerFascade, OrganizerFascadeChangedArgs> Changed;

        public OrganizerFascade(Organizer organizer)
        {
            // Null is rejected up front because the root queries and most notifications hand
            // CurrentOrganizer on.
            if (organizer == null)
            {
                throw new ArgumentNullException(nameof(organizer));
            }

            // RootCollection must be created before the children below, because
            // OrganizerParameterFascade and OrganizerParameterStandardsFascade read
            // root.RootCollection in their constructors.
            RootCollection = new InheritancePropertyCollection(this, this);
            CurrentOrganizer = organizer;

            // Add registers each child and returns it, so it can be kept in a property. The
            // standards list is built separately with its own identifier.
            Parameter1 = Add(new OrganizerParameterFascade(this, new PropertyCollectionIdentifier(NumberRange.Id_OrganizerParameter1)));
            Parameter3 = Add(new OrganizerParameterFascade(this, new PropertyCollectionIdentifier(NumberRange.Id_OrganizerParameter3)));
            Parameter4 = Add(new OrganizerParameterFascade(this, new PropertyCollectionIdentifier(NumberRange.Id_OrganizerParameter4)));
            Parameter5 = Add(new OrganizerParameterFascade(this, new PropertyCollectionIdentifier(NumberRange.Id_OrganizerParameter5)));
            ParameterStandards = Add(new OrganizerParameterStandardsFascade(this));
            Devices = Add(new OrganizerDevices(this));
        }

        public bool IsReadOnly
        {
            get { return _IsReadOnly; }
            // Raises the change notification on every assignment, even when the value is
            // unchanged.
            set
            {
                _IsReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }

        #region "BaseClass implementation"
        internal override InheritancePropertyCollection GetPropertyCollection()
        {
            return RootCollection;
        }

        /// <summary>
        /// Lazy one-item sequence: the organizer is the sole root.
        /// </summary>
        internal override IEnumerable<DataValueCollectionBase<DataValueBase>> GetRootCollections()
        {
            yield return CurrentOrganizer;
        }

        internal override DataValueCollectionBase<DataValueBase> GetRootCollection()
        {
            return CurrentOrganizer;
        }

        /// <summary>
        /// Ancestors and descendants both contain just the current organizer, so inheritance here
        /// never reaches past this one organizer.
        /// </summary>
        internal override IEnumerable<DataValueCollectionBase<DataValueBase>> GetAncestorWithCurrent()
        {
            yield return CurrentOrganizer;
        }

        internal override IEnumerable<DataValueCollectionBase<DataValueBase>> GetDescendantsWithCurrent()
        {
            yield return CurrentOrganizer;
        }

        /// <summary>
        /// Guid-only notification: the args carry the facade and the Guid, and leave organizer,
        /// property and name null.
        /// </summary>
        internal override void OnPropertyChanged(Guid changedGuid)
        {
            Changed?.Invoke(this, new OrganizerFascadeChangedArgs(this, changedGuid));

            ModelGuard.LogPropertyChanged(changedGuid);
        }

        /// <summary>
        /// Uses CurrentOrganizer as the root when the caller supplies none.
        /// </summary>
        internal override void OnPropertyChanged(InheritanceProperty property, string propertyName)
        {
            OnPropertyChanged(property, propertyName, CurrentOrganizer);
        }

        /// <summary>
        /// The cast throws InvalidCastException if root is some other collection type; a null root
        /// passes through as null.
        /// </summary>
        internal override void OnPropertyChanged(InheritanceProperty property, string propertyName, DataValueCollectionBase<DataValueBase> root)
        {
            OnPropertyChanged(property, propertyName, (Organizer)root);
        }

        /// <summary>
        /// property must be non-null because ParentCollection is read from it. The ?. only covers a
        /// property without a parent collection, which leaves the facade item in the args null.
        /// </summary>
        internal void OnPropertyChanged(InheritanceProperty property, string propertyName, Organizer root)
        {
            Changed?.Invoke(this, new OrganizerFascadeChangedArgs(this, root, property, property.ParentCollection?.Fascade, property.ParentCollection, propertyName));

            ModelGuard.LogPropertyChanged(property, propertyName);
        }

        /// <summary>
        /// Facade-level change with no single property, so InheritanceProperty is null in the args.
        /// The tag and standards facades call this after each edit.
        /// </summary>
        internal override void OnPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, string propertyName)
        {
            Changed?.Invoke(this, new OrganizerFascadeChangedArgs(this, CurrentOrganizer, null, item, collection, propertyName));

            ModelGuard.LogPropertyChanged(item, collection, propertyName);
        }

        /// <summary>
        /// Like the overload above, but it also stores oldValue in the args; ModelGuard does not
        /// receive the old value.
        /// </summary>
        internal override void OnPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, string propertyName, object oldValue)
        {
            Changed?.Invoke(this, new OrganizerFascadeChangedArgs(this, CurrentOrganizer, null, item, collection, propertyName, oldValue));

            ModelGuard.LogPropertyChanged(item, collection, propertyName);
        }

        /// <summary>
        /// Carries both the property and the facade item that owns it.
        /// </summary>
        internal override void OnPropertyChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property, string propertyName)
        {
            Changed?.Invoke(this, new OrganizerFascadeChangedArgs(this, CurrentOrganizer, property, item, collection, propertyName));

            ModelGuard.LogPropertyChanged(item, collection, propertyName);
        }

        /// <summary>
        /// Removal events pass a null property name. The organizer can differ from CurrentOrganizer
        /// when a root is supplied.
        /// </summary>
        internal void OnPropertyRemoved(Organizer organizer, InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property)
        {
            Changed?.Invoke(this, new OrganizerFascadeChangedArgs(this, organizer, property, item, collection, null));

            ModelGuard.LogPropertyRemoved(organizer, item, collection, property);
        }

        internal override void OnPropertyRemoved(DataValueCollectionBase<DataValueBase> root, InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property)
        {
            OnPropertyRemoved((Organizer)root, item, collection, property);
        }

        /// <summary>
        /// Without a root, the removal is attributed to CurrentOrganizer.
        /// </summary>
        internal override void OnPropertyRemoved(InheritanceFascadeBase item, InheritancePropertyCollection collection, InheritanceProperty property)
        {
            OnPropertyRemoved(CurrentOrganizer, item, collection, property);
        }

        internal override void OnCollectionRemoved(DataValueCollectionBase<DataValueBase> root, InheritanceFascadeBase item, InheritancePropertyCollection collection)
        {
            OnCollectionRemoved((Organizer)root, item, collection);
        }

        /// <summary>
        /// Property and name are both null in the args, which marks a whole-collection removal.
        /// </summary>
        internal void OnCollectionRemoved(Organizer organizer, InheritanceFascadeBase item, InheritancePropertyCollection collection)
        {
            Changed?.Invoke(this, new OrganizerFascadeChangedArgs(this, organizer, null, item, collection, null));

            ModelGuard.LogCollectionRemoved(organizer, item, collection);
        }

        /// <summary>
        /// Logs only the collection, while the other handlers also log the item.
        /// </summary>
        internal override void OnCollectionChanged(InheritanceFascadeBase item, InheritancePropertyCollection collection)
        {
            Changed?.Invoke(this, new OrganizerFascadeChangedArgs(this, CurrentOrganizer, null, item, collection, null));

            ModelGuard.LogCollectionChanged(collection);
        }
        #endregion
    }
}
