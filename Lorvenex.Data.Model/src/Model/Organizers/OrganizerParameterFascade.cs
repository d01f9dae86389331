/*
 * Manages one organizer parameter as an ordered list of tag strings plus a name, held in a
 * collection under the organizer's root collection. Tags are the string items without an Id, and
 * tag lookups skip items that have one. Reads pass false to GetCurrentCollection and treat a null
 * result as no data, while adding a tag or setting a non-empty name passes true. Each edit raises
 * a local property notification and then reports to the root OrganizerFascade, which fires Changed
 * and logs the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerParameterFascade : InheritanceFascadeBase
    {
        public InheritancePropertyCollection PropertyCollection { get; protected set; }
        public Organizer CurrentOrganizer { get; private set; }

        /// <summary>
        /// Kept so that each edit can be reported to the root afterwards.
        /// </summary>
        private OrganizerFascade root;

        public OrganizerParameterFascade(OrganizerFascade root, PropertyCollectionIdentifier identifier)
            : base(root)
        {
            this.root = root;

            // The parent is root.RootCollection. CreateCollection supplies an OrganizerParameter
            // when a collection has to be made.
            PropertyCollection = AddCollection(new InheritancePropertyCollection(root, root.RootCollection, identifier, this, CreateCollection));
        }

        public IEnumerable<String> TagValues
        {
            get
            {
                DataValueCollectionBase<DataValueBase> current = PropertyCollection.GetCurrentCollection(false);

                if (current == null)
                {
                    return null;
                }
                // The query is deferred and runs only when enumerated, so it reflects later edits
                // to the same collection object.
                return current.Items.OfType<DataValueString>().Where(s => !s.Id.HasValue).Select(s => s.Value);
            }
        }

        public void AddTagValue(string value)
        {
            // Empty strings are rejected too, with ArgumentNullException.
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(nameof(value));
            }
            var values = TagValues;
            // Duplicates are found with ordinal, case-sensitive string equality, so "A" and "a"
            // can both be added.
            if (values != null && values.FirstOrDefault(t => t == value) != null)
            {
                throw new ArgumentException("value already exist.");
            }
            // New tags go at the end of Items.
            PropertyCollection.GetCurrentCollection(true).Items.Add(new DataValueString {Value = value});

            // The local notification comes first, then the root's Changed event and log entry.
            RaisePropertyChanged(() => TagValues);
            root.OnPropertyChanged(this, PropertyCollection, nameof(TagValues));
        }

        public void RemoveTagValue(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(nameof(value));
            }
            var current = PropertyCollection.GetCurrentCollection(false);

            if (current == null)
            {
                return;
            }

            // Only the first matching tag is removed. An unknown value removes nothing, but the
            // notifications are still raised.
            DataValueString oldTag = current.Items.OfType<DataValueString>().Where(s => !s.Id.HasValue).FirstOrDefault(s => s.Value == value);
            if (oldTag != null)
            {
                current.Items.Remove(oldTag);
            }

            RaisePropertyChanged(() => TagValues);
            root.OnPropertyChanged(this, PropertyCollection, nameof(TagValues));
        }

        public void MoveTagValue(string value, string position, bool above)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(nameof(value));
            }
            var current = PropertyCollection.GetCurrentCollection(false);

            if (current == null)
            {
                return;
            }


            DataValueString oldTag = current.Items.OfType<DataValueString>().Where(s => !s.Id.HasValue).FirstOrDefault(s => s.Value == value);

            DataValueString toTag = current.Items.OfType<DataValueString>().Where(s => !s.Id.HasValue).FirstOrDefault(s => s.Value == position);
            // Both tags must exist; otherwise IndexOutOfRangeException is thrown before anything
            // changes.
            if (oldTag == null || toTag == null)
            {
                throw new System.IndexOutOfRangeException();
            }

            // Moving a tag onto itself changes nothing and raises no notification.
            if (oldTag == toTag)
            {
                return;
            }

            if (oldTag != null)
            {
                current.Items.Remove(oldTag);
            }

            // The target index is read after the removal, so it is right even when the moved tag
            // sat before the target. Example: with [A,B,C], moving A below C removes A to give
            // [B,C]; C is at 1, below makes it 2, and the result is [B,C,A]. Indexes count all
            // items, including those with an Id.
            int index = current.Items.IndexOf(toTag);
            if (!above)
            {
                index++;
            }

            current.Items.Insert(index, oldTag);

            RaisePropertyChanged(() => TagValues);
            root.OnPropertyChanged(this, PropertyCollection, nameof(TagValues));
        }

        public String Name
        {
            get
            {
                DataValueCollectionBase<DataValueBase> current = PropertyCollection.GetCurrentCollection(false);

                if (current == null)
                {
                    return null;
                }
                return current.Name;
            }
            set
            {
                // A non-empty name replaces the tags: all id-less strings are removed before the
                // name is stored.
                if (!String.IsNullOrEmpty(value))
                {
                    var current = PropertyCollection.GetCurrentCollection(true);

                    // ToList snapshots the matches, so the loop does not remove items from the
                    // sequence it is enumerating.
                    var items = current.Items.OfType<DataValueString>().Where(s => !s.Id.HasValue).ToList();

                    foreach (DataValueString item in items)
                    {
                        current.Remove(item);
                    }

                    current.Name = value;
                }
                else
                {
                    // A null or empty name clears the current collection instead of storing a
                    // name.
                    PropertyCollection.ClearCurrent();
                }

                RaisePropertyChanged(() => Name);
                // TagValues is announced too, because the non-empty branch removes tags.
                RaisePropertyChanged(() => TagValues);
                root.OnPropertyChanged(this, PropertyCollection, nameof(Name));
            }
        }
         
        /// <summary>
        /// The identifier is not used.
        /// </summary>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return new OrganizerParameter();
        }
    }
}
