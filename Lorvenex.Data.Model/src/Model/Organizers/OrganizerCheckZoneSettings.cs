/*
 * Represents one check zone as a node in the organizer's inheritance tree, beneath a device family
 * settings node. The constructor chains a property collection to the parent's collection, passing
 * IsCollection and CreateCollection so the collection can match or build the zone's
 * CheckZoneSettings. It then registers the schema angle and position properties. Name, Position
 * and ToleranceGroup read the current CheckZoneSettings and fall back to null, 0 or None when
 * there is none. Setting Position notifies this node, the parent's CheckZones and the root.
 */
using System;

namespace Lorvenex.Data.Model.Organizers {
    /// <summary>
    /// organizer settings for check zones
    /// </summary>
    public class OrganizerCheckZoneSettings : InheritanceFascadeBase {
        /// <summary>
        /// The four-argument constructor assigns this only after the chained constructor has built
        /// the collection and properties, so it is still null during that setup. CreateCollection
        /// replaces it.
        /// </summary>
        private CheckZoneSettings settings;

		/// <summary>
		/// Gets the settings root.
		/// </summary>
		/// <value>
		/// The settings root.
		/// </value>
		public OrganizerFascade Root { get; private set; }

		/// <summary>
		/// Gets the property collection.
		/// </summary>
		/// <value>
		/// The property collection.
		/// </value>
		public InheritancePropertyCollection PropertyCollection { get; private set; }

		public InheritancePropertyRect SchemaPosition { get; private set; }

		public InheritancePropertyFloat SchemaAngle { get; private set; }


		public OrganizerDeviceFamilySettings DeviceFamilySettings {
			get {
				// This is a hard cast, so it throws InvalidCastException if Parent is of another
				// type.
				return (OrganizerDeviceFamilySettings)Parent;
			}
		}

		public OrganizerCheckZoneSettings(OrganizerFascade root, OrganizerDeviceFamilySettings parent, float defaultAngle)
            :base(parent) {
			Root = root;
			PropertyCollection = AddCollection(new InheritancePropertyCollection(root,parent.PropertyCollection, 
				new PropertyCollectionIdentifier(IsCollection, CreateCollection, Lorvenex.Properties.NumberRangeResources.OrganizerCheckZoneSettings_Description), this));

			// The default comes from the constructor argument; the CloudRunner subclass passes
			// -90.
			SchemaAngle=AddProp(new InheritancePropertyFloat(PropertyCollection,new PropertyIdentifier(NumberRange.Id_CheckZoneSchemaAngle),defaultAngle));
            // The default rectangle is 30 by 30 at (10, 10).
            SchemaPosition = AddProp(new InheritancePropertyRect(PropertyCollection, new PropertyIdentifier(NumberRange.Id_CheckZoneSchemaPosition), new DataValueRect() { X = 10, Y = 10, Height = 30, Width = 30 }));
        }

        /// <summary>
        /// The integer angle becomes a float, so -90 becomes -90f.
        /// </summary>
        public OrganizerCheckZoneSettings(OrganizerFascade root, OrganizerDeviceFamilySettings parent,CheckZoneSettings settings, int defaultAngle) : this(root, parent, (float)defaultAngle) {
            this.settings = settings;
        }

        /// <summary>
        /// Gets the color tolerance group.
        /// </summary>
        /// <value>
        /// The color tolerance group.
        /// </value>
        public ToleranceGroup ToleranceGroup {
            get {
                CheckZoneSettings i=PropertyCollection.GetCurrentCollection<CheckZoneSettings>();
                // Only the Horizontal and Vertical ids are recognised. Any other id, or a missing
                // collection, gives None.
                if(i==null)return ToleranceGroup.None;
                if(i.ToleranceGroupId==ToleranceGroup.Horizontal.Guid)return ToleranceGroup.Horizontal;
                if(i.ToleranceGroupId==ToleranceGroup.Vertical.Guid)return ToleranceGroup.Vertical;
                return ToleranceGroup.None;
            }
        }

        public CheckZoneSettings CheckZoneSettings {
            get {
                return PropertyCollection.GetCurrentCollection<CheckZoneSettings>(true);
            }
        }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name {
            get {
                var i=(PropertyCollection.GetCurrentCollection<CheckZoneSettings>());
                // With no current collection the name is null rather than an exception.
                if(i==null)return null;
                return i.Name;
            }
            internal set {
                PropertyCollection.GetCurrentCollection<CheckZoneSettings>(true).Name=value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        public int Position {
            get {
                var i=(PropertyCollection.GetCurrentCollection<CheckZoneSettings>());
                if(i==null)return 0;
                return i.Position;
            }
            set {
                // The value is stored first, and only then are notifications raised: this node,
                // then the parent's CheckZones list, then the root. A parent of another type skips
                // the middle notification.
                PropertyCollection.GetCurrentCollection<CheckZoneSettings>(true).Position=value;
                RaisePropertyChanged();
                if(Parent is OrganizerDeviceFamilySettings)
                    ((OrganizerDeviceFamilySettings)Parent).DoRaisePropertyChanged("CheckZones");
                Root.OnPropertyChanged(this,PropertyCollection,nameof(Position));
            }
        }

        /// <summary>
        /// Determines whether the specified collection is collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns></returns>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) {
            // A collection matches only if it is the one held in settings.
            if(collection==settings) return true;
            return false;
        }

        /// <summary>
        /// Creates the collection.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier) {
                // The collection gets a fresh Guid and is kept in settings, so that later
                // IsCollection calls match it. The identifier argument is not used.
                settings=new CheckZoneSettings(Guid.NewGuid());
            return this.settings;
        }
    }
}
