namespace Lorvenex.Data.Model.Organizers {
    /// <summary>
    /// Organizer settings for the standard measurement defaults of one check zone, inheriting from
    /// that zone's collection.
    /// </summary>
    public class OrganizerCheckZoneStandard : InheritanceFascadeBase {

		/// <summary>
		/// Gets the property collection.
		/// </summary>
		/// <value>
		/// The property collection.
		/// </value>
		public InheritancePropertyCollection PropertyCollection { get; protected set; }

        public OrganizerCheckZoneStandard(OrganizerFascade root, OrganizerCheckZoneSettings parent)
            : base(parent) {
            PropertyCollection = AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection,
                new PropertyCollectionIdentifier(IsCollection, CreateCollection,Lorvenex.Properties.NumberRangeResources.OrganizerCheckZoneStandard_Description), this));
        }

        /// <summary>
        /// Determines whether the specified collection is collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns></returns>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) {
            // Any Standard collection below the zone's collection is accepted as this one's.
            if (!(collection is Standard)) return false;
            return true;
        }


        /// <summary>
        /// Creates the collection.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier) {
            // A new standard is built through StandardOperations when none exists yet.
            return StandardOperations.CreateStandard();
        }
    }
}
