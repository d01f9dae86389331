/*
 * Keeps the organizer's ordered list of standards in a collection under the root collection,
 * registered with the Parameter2 identifier. Standards are the Standard items without an Id, and
 * they are matched by Guid, so a different instance with the same Guid counts as the same
 * standard. Add, remove and move follow the tag handling in OrganizerParameterFascade. Each change
 * is reported locally and then to the root OrganizerFascade.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerParameterStandardsFascade : InheritanceFascadeBase
    {
        public InheritancePropertyCollection PropertyCollection { get; protected set; }
        public Organizer CurrentOrganizer { get; private set; }

        private OrganizerFascade root;

        public OrganizerParameterStandardsFascade(OrganizerFascade root)
            : base(root)
        {
            this.root = root;

            // The identifier is fixed here, unlike the tag facades, which receive theirs from the
            // root.
            var id = new PropertyCollectionIdentifier(NumberRange.Id_OrganizerParameter2);

            PropertyCollection = AddCollection(new InheritancePropertyCollection(root, root.RootCollection, id, this, CreateCollection));
        }

        public IEnumerable<Standard> Standards
        {
            get
            {
                DataValueCollectionBase<DataValueBase> current = PropertyCollection.GetCurrentCollection(false);

                if (current == null)
                {
                    return null;
                }
                // Deferred query; the property returns null while no collection exists.
                return current.Items.OfType<Standard>().Where(s => !s.Id.HasValue);
            }
        }

        public void AddStandard(Standard standard)
        {
            if (standard == null)
            {
                throw new ArgumentNullException(nameof(standard));
            }
            var values = Standards;
            // A Guid already in the list throws ArgumentException; otherwise the instance passed
            // in is the one stored.
            if (values != null && values.FirstOrDefault(t => t.Guid == standard.Guid) != null)
            {
                throw new ArgumentException("Standard already exist.");
            }
            // The collection is requested with true here, while reads pass false.
            PropertyCollection.GetCurrentCollection(true).Items.Add(standard);

            RaisePropertyChanged(() => Standards);
            root.OnPropertyChanged(this, PropertyCollection, nameof(Standards));
        }

        public void RemoveStandard(Standard standard)
        {
            if (standard == null)
            {
                throw new ArgumentNullException(nameof(standard));
            }

            var current = PropertyCollection.GetCurrentCollection(false);

            if (current == null)
            {
                return;
            }

            // Removes the stored instance found by Guid, which may not be the object passed in. An
            // unknown Guid removes nothing but still notifies.
            Standard oldStandard = current.Items.OfType<Standard>().Where(s => !s.Id.HasValue).FirstOrDefault(s => s.Guid == standard.Guid);
            if (oldStandard != null)
            {
                current.Items.Remove(oldStandard);
            }

            RaisePropertyChanged(() => Standards);
            root.OnPropertyChanged(this, PropertyCollection, nameof(Standards));
        }

        public void MoveStandard(Standard value, Standard position, bool above)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            if (position == null)
            {
                throw new ArgumentNullException(nameof(position));
            }
            var current = PropertyCollection.GetCurrentCollection(false);

            if (current == null)
            {
                return;
            }


            Standard oldStandard = current.Items.OfType<Standard>().Where(s => !s.Id.HasValue).FirstOrDefault(s => s.Guid == value.Guid);

            Standard toStandard = current.Items.OfType<Standard>().Where(s => !s.Id.HasValue).FirstOrDefault(s => s.Guid == position.Guid);
            // Both standards must be found by Guid, or IndexOutOfRangeException is thrown before
            // anything changes.
            if (oldStandard == null || toStandard == null)
            {
                throw new System.IndexOutOfRangeException();
            }
            // Same entry: nothing moves and no notification is raised.
            if (oldStandard == toStandard)
            {
                return;
            }

            if (oldStandard != null)
            {
                current.Items.Remove(oldStandard);
            }
            // The index is taken after the removal. Example: with [S1,S2,S3], moving S3 above S1
            // removes S3 to give [S1,S2]; S1 is at 0, above keeps 0, and the result is [S3,S1,S2].
            int index = current.Items.IndexOf(toStandard);
            if (!above)
            {
                index++;
            }

            current.Items.Insert(index, oldStandard);

            RaisePropertyChanged(() => Standards);
            root.OnPropertyChanged(this, PropertyCollection, nameof(Standards));
        }

        /// <summary>
        /// Creates the same OrganizerParameter type as the tag facade; the identifier is not used.
        /// </summary>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return new OrganizerParameter();
        }
    }
}
