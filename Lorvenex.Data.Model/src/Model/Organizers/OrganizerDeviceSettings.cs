using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Organizers {
    /// <summary>
    /// Organizer settings for a device
    /// </summary>
    public class OrganizerDeviceSettings:InheritanceFascadeBase {
        /// <summary>
        /// Kept to report changes to the organizer root.
        /// </summary>
        private OrganizerFascade root;

		/// <summary>
		/// Gets the device.
		/// </summary>
		/// <value>
		/// The device.
		/// </value>
		public Device Device { get; private set; }

        /// <summary>
        /// Gets the property collection.
        /// </summary>
        /// <value>
        /// The property collection.
        /// </value>
		public InheritancePropertyCollection PropertyCollection { get; protected set; }

        public OrganizerDeviceSettings(OrganizerFascade root, OrganizerDeviceFamilySettings parent, Device device)
            :base(parent) {
            this.root = root;
            this.Device = device;
            PropertyCollection = AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection,
                new PropertyCollectionIdentifier(IsCollection, CreateCollection, Lorvenex.Properties.NumberRangeResources.OrganizerDeviceSettings_Description),this));
            // Wave3 and Wave3Dual are enabled when first seen without a stored collection; once
            // stored, the stored value stands.
            if(device==Device.Wave3Dual || device==Device.Wave3) {
                if(PropertyCollection.GetCurrentCollection<DeviceSettings>() == null) {
                    IsEnabled=true;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled {
            get {
                // Without a stored collection the device counts as disabled.
                var i=PropertyCollection.GetCurrentCollection<DeviceSettings>();
                if(i==null)return false;
                return i.IsEnabled;
            }
            set {
                PropertyCollection.GetCurrentCollection<DeviceSettings>(true).IsEnabled=value;
                RaisePropertyChanged(() => IsEnabled);
				root.OnPropertyChanged(this,PropertyCollection,nameof(IsEnabled));
			}
		}

        internal override void MakeDefault() {
            base.MakeDefault();
            // A reset always leaves the device enabled.
            IsEnabled = true;
        }

		/// <summary>
		/// Determines whether the specified collection is collection.
		/// </summary>
		/// <param name="collection">The collection.</param>
		/// <returns></returns>
		private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) {
            var setting=collection as DeviceSettings;
            if(setting==null)return false;
            // A collection matches only when its device id equals this device's id.
            return setting.DeviceId==Device.Id;
        }


        /// <summary>
        /// Creates the collection.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier) {
            return new DeviceSettings(Device.Id) { Name = Device.Name };
        }

    }
}
