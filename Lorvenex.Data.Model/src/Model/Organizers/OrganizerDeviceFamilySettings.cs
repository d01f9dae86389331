using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Organizers {
    /// <summary>
    /// Organizer settings for one or more device families grouped under one collection, with one
    /// device child per device of those families.
    /// </summary>
    public class OrganizerDeviceFamilySettings : InheritanceFascadeBase {
        /// <summary>
        /// Set while a value copied from a sibling is written, so the copy does not sync back and
        /// recurse.
        /// </summary>
        private bool lockDrawingSchemaSync;

		/// <summary>
		/// Gets the settings root.
		/// </summary>
		/// <value>
		/// The settings root.
		/// </value>
		public OrganizerFascade Root { get; private set; }


		/// <summary>
		/// Gets the device families.
		/// </summary>
		/// <value>
		/// The device families.
		/// </value>
		public DeviceFamily[] Families { get; private set; }

		public InheritancePropertyString DrawingSchema { get; private set; }

		/// <summary>
		/// Gets the property collection.
		/// </summary>
		/// <value>
		/// The property collection.
		/// </value>
		public InheritancePropertyCollection PropertyCollection { get; protected set; }

        public OrganizerDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily[] families)
           :base(parent) {
			Root = root;
            Families = families;
			PropertyCollection = AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection,
				new PropertyCollectionIdentifier(IsCollection, CreateCollection, Lorvenex.Properties.NumberRangeResources.OrganizerDeviceFamilySettings_Description), this));
            DrawingSchema = AddProp(new InheritancePropertyString(PropertyCollection, new PropertyIdentifier(NumberRange.Id_OrganizerDeviceFamilyDrawingSchema)));
            // One device settings child is added for every device of every family in the group.
            foreach(var device in Families.SelectMany(f => f.Devices)) {
                Add(new OrganizerDeviceSettings(root,this,device));
            }
        }

        /// <summary>
        /// Called when [can make default].
        /// </summary>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        protected override bool OnCanMakeDefault(InheritanceProperty property) {
            // The drawing schema is kept when the family is reset to defaults.
            if (property == DrawingSchema) return false;
            return base.OnCanMakeDefault(property);
        }

        /// <summary>
        /// Gets the device settings.
        /// </summary>
        /// <value>
        /// The device settings.
        /// </value>
        public IEnumerable<OrganizerDeviceSettings> DeviceSettings {
            get {
                return Children.OfType<OrganizerDeviceSettings>();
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
                // Without a stored collection the family counts as disabled; reading never creates
                // one.
                var collection = PropertyCollection.GetCurrentCollection() as DeviceFamilySettings;
                return collection?.IsEnabled ?? false;
            }
            set {
                var collection = PropertyCollection.GetCurrentCollection(true) as DeviceFamilySettings;
                if (collection == null) return;
                collection.IsEnabled = value;
                // Enabling the WaveScanT family takes over the drawing schema from the BYKmac
                // settings when those exist and have a value.
                if (value && Families.Contains(DeviceFamily.WaveScanTFamily) && Root.Devices.LORVENEXMacSettings != null && Root.Devices.LORVENEXMacSettings.DrawingSchema.HasValue)
                    this.DrawingSchema.Value = Root.Devices.LORVENEXMacSettings.DrawingSchema.Value;
                // Enabling a family enables all its devices; disabling leaves devices as they are.
                if (value) {
                    foreach (var s in DeviceSettings) {
                        s.IsEnabled = true;
                    }
                }
                RaisePropertyChanged(() => IsEnabled);
				Root.OnPropertyChanged(this, PropertyCollection,nameof(IsEnabled));
			}
		}

		/// <summary>
		/// Determines whether [is for family] [the specified family].
		/// </summary>
		/// <param name="family">The family.</param>
		/// <returns></returns>
		public bool IsForFamily(DeviceFamily family) {
            if (family == null) return false;
			return Families.Contains(family);
		}

        /// <summary>
        /// Gets the check zones.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<OrganizerCheckZoneSettings> GetCheckZones() {
            return Children.OfType<OrganizerCheckZoneSettings>();
        }

        /// <summary>
        /// Makes the default.
        /// </summary>
        internal override void MakeDefault() {
            base.MakeDefault();
            // After reset the family is always enabled, which also enables its devices.
            IsEnabled = true;
		}

        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName) {
            if (!lockDrawingSchemaSync && property == DrawingSchema) {
                var v = this.DrawingSchema.Value;
                // A drawing schema change is copied to every sibling family; the lock stops the
                // siblings from copying it back.
                Parent.Children.OfType<OrganizerDeviceFamilySettings>().Where(i => i != this).ForEach(i => i.SetDrawingSchemaValueNoSync(v));
            }
            base.OnInheritancePropertyChanged(property,propertyName);
        }

        /// <summary>
        /// Determines whether the specified collection is collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns></returns>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) {
            var group = collection as DeviceFamilySettings;
            if (group == null) return false;
            // A collection matches when it covers any one of this group's families.
            return Families.Any(f => group.IsForFamily(f.Id));
        }


        /// <summary>
        /// Creates the collection.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier) {
            // A new collection lists all family ids and a name joined from the family names, for
            // example "A, B".
            return new DeviceFamilySettings(Families.Select(f => f.Id).ToArray()) { Name = string.Join(", ", Families.Select(f => f.Name)) };
        }

        internal void DoRaisePropertyChanged(string name) {
            RaisePropertyChanged(name);
        }

        private void SetDrawingSchemaValueNoSync(string value) {
            try {
                this.lockDrawingSchemaSync = true;
                this.DrawingSchema.Value = value;
            } finally {
                this.lockDrawingSchemaSync = false;
            }
        }
    }


    /// <summary>
    /// Organizer settings for device families
    /// </summary>
    /// <typeparam name="TCheckZonesSettings">The type of the check zones settings.</typeparam>
    /// <seealso cref="OrganizerDeviceFamilySettings" />
    public abstract class OrganizerDeviceFamilySettings<TCheckZonesSettings,TStandard> : OrganizerDeviceFamilySettings
        where TCheckZonesSettings:OrganizerCheckZoneSettings {

        /// <summary>
        /// Creates the check zone setting.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        protected abstract TCheckZonesSettings CreateCheckZoneSetting(CheckZoneSettings settings);

		/// <summary>
		/// Gets the standard settings object.
		/// </summary>
		/// <value>
		/// The standard.
		/// </value>
		public TStandard Standard { get; protected set; }

        public OrganizerDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily family)
            : this(root, parent, new DeviceFamily[] {family}) {
        }

        public OrganizerDeviceFamilySettings(OrganizerFascade root, OrganizerDevices parent, DeviceFamily[] families)
            : base(root, parent, families) {
            // Check zones already stored in the family collection are rebuilt as children; with no
            // collection none are created.
            DataValueCollectionBase<DataValueBase> col=PropertyCollection.GetCurrentCollection();
            if(col!=null) {
                foreach(var cz in col.Items.OfType<CheckZoneSettings>()) {
                    Add(CreateCheckZoneSetting(cz));
                }

            }
		}


        /// <summary>
        /// Gets the check zones.
        /// </summary>
        /// <value>
        /// The check zones.
        /// </value>
        public IEnumerable<TCheckZonesSettings> CheckZones {
            get {
                return Children.OfType<TCheckZonesSettings>();
            }
        }



        /// <summary>
        /// Adds the check zone.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="toleranceGroup">The color tolerance group.</param>
        /// <returns></returns>
        public TCheckZonesSettings AddCheckZone(string name, ToleranceGroup toleranceGroup) {
            // A new zone gets its collection on first write of the name, then its tolerance group,
            // and MakeDefault runs last so stored values are set before defaults apply.
            var i = Add(CreateCheckZoneSetting(null));
            i.Name = name;
            i.PropertyCollection.GetCurrentCollection<CheckZoneSettings>(true).ToleranceGroupId = toleranceGroup.Guid;
            i.MakeDefault();
            RaisePropertyChanged(nameof(CheckZones));
            return i;
        }

        /// <summary>
        /// Removes the check zone.
        /// </summary>
        /// <param name="name">The name.</param>
        public void RemoveCheckZone(string name) {
            // The first zone whose name matches exactly is removed; an unknown name does nothing.
            var i=CheckZones.FirstOrDefault(c=>string.Equals(c.Name, name,StringComparison.InvariantCulture));
            if (i == null) return;
            // Subclasses see the zone before its collection is cleared and it is detached.
            OnCheckZoneRemoving(i);
            i.ClearCurrent();
            Children.Remove(i);
            RaisePropertyChanged(nameof(CheckZones));
        }

        /// <summary>
        /// Called when [check zone removing].
        /// </summary>
        /// <param name="item">The item.</param>
        protected virtual void OnCheckZoneRemoving(TCheckZonesSettings item) {}
    }
}
