using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Organizers {
    /// <summary>
    /// Check zone settings for the CloudRunner family, adding a group and standard measurement
    /// defaults.
    /// </summary>
    public class OrganizerCloudRunnerCheckZoneSettings : OrganizerCheckZoneSettings {
		/// <summary>
		/// Gets the group.
		/// </summary>
		/// <value>
		/// The group.
		/// </value>
		public InheritancePropertyString Group { get; private set; }

		/// <summary>
		/// Gets an instance of <see cref="OrganizerCloudRunnerCheckZoneStandard"/> of the <see cref="OrganizerCloudRunnerCheckZoneSettings" /> instance.
		/// </summary>
		/// <value>
		/// The standard.
		/// </value>
		public OrganizerCloudRunnerCheckZoneStandard Standard { get; private set; }

        public OrganizerCloudRunnerCheckZoneSettings(OrganizerFascade root, OrganizerCloudRunnerDeviceFamilySettings parent)
            : this(root, parent, null) {
        }

        public OrganizerCloudRunnerCheckZoneSettings(OrganizerFascade root, OrganizerCloudRunnerDeviceFamilySettings parent, CheckZoneSettings settings)
            : base(root,parent,settings,-90) {
            Group = AddProp(new InheritancePropertyString(PropertyCollection, new PropertyIdentifier(NumberRange.Id_CheckZoneGroup)));
            // The standard is created after Group so its collection nests under this zone's
            // collection.
            Standard = Add(new OrganizerCloudRunnerCheckZoneStandard(root, this));
        }

        /// <summary>
        /// Called when [can make default].
        /// </summary>
        /// <param name="property">The property.</param>
        /// <returns></returns>
		protected override bool OnCanMakeDefault(InheritanceProperty property) {
            // Group is excluded from MakeDefault, so resetting a zone keeps its group.
            if (property==Group)return false;
            return base.OnCanMakeDefault(property);
        }
    }
}
