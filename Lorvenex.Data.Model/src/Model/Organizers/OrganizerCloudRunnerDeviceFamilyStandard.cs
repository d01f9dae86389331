using System.Linq;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Organizers {
    /// <summary>
    /// Inheritable standard settings for the CloudRunner family, shared by all its check zones.
    /// </summary>
    public class OrganizerCloudRunnerDeviceFamilyStandard : InheritanceFascadeBase {
		/// <summary>
		/// Gets the interrupt.
		/// </summary>
		/// <value>
		/// The interrupt.
		/// </value>
		public InheritancePropertyBool Interrupt { get; private set; }

		/// <summary>
		/// Gets the input id.
		/// </summary>
		/// <value>
		/// The input id.
		/// </value>
		public InheritancePropertyBool InputId { get; private set; }

		/// <summary>
		/// Gets the input comment.
		/// </summary>
		/// <value>
		/// The input comment.
		/// </value>
		public InheritancePropertyBool InputComment { get; private set; }

		/// <summary>
		/// Gets the test serie protected.
		/// </summary>
		/// <value>
		/// The test serie protected.
		/// </value>
		public InheritancePropertyBool TestSerieProtected { get; private set; }

		/// <summary>
		/// Gets the statistic display.
		/// </summary>
		/// <value>
		/// The statistic display.
		/// </value>
		public InheritancePropertyEnum StatisticDisplay { get; private set; }

        /// <summary>
        /// Gets the cloud runner settings.
        /// </summary>
        /// <value>
        /// The cloud runner settings.
        /// </value>
        public Model.CloudRunner.CloudRunnerSettings CloudRunnerSettings { get; private set; }

        public InheritancePropertyBool Angle15 { get; private set; }
        public InheritancePropertyBool Angle45 { get; private set; }
        public InheritancePropertyBool Angle60 { get; private set; }

        /// <summary>
        /// Gets the property collection.
        /// </summary>
        /// <value>
        /// The property collection.
        /// </value>
        public InheritancePropertyCollection PropertyCollection { get; protected set; }


        public OrganizerCloudRunnerDeviceFamilyStandard(OrganizerFascade root, OrganizerCloudRunnerDeviceFamilySettings parent)
            : base(parent) {
            PropertyCollection=AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection,
                new PropertyCollectionIdentifier(IsCollection, CreateCollection,Lorvenex.Properties.NumberRangeResources.OrganizerCloudRunnerDeviceFamilyStandard_Description), this));
            // Interrupt and the scale angle flags are built with this object as owner, unlike the
            // other flags.
            Interrupt = AddProp(new InheritancePropertyBool(this,PropertyCollection,new PropertyIdentifier(NumberRange.Id_StandardAdvancedInterrupt), false));
			InputId = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputId), false));
			InputComment = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputComment), false));
			TestSerieProtected = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedTestSerieProtected), false));
			// Statistic display defaults to Average.
			StatisticDisplay = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardStatisticDisplay), StatisticEnum.Instance, StatisticEnum.Average));
            // All three scale angles start enabled.
            Angle15 = AddProp(new InheritancePropertyBool(this, PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedCloudRunnerScaleAngle15), true));
            Angle45 = AddProp(new InheritancePropertyBool(this, PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedCloudRunnerScaleAngle45), true));
            Angle60 = AddProp(new InheritancePropertyBool(this, PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedCloudRunnerScaleAngle60), true));
            // CloudRunner settings share this standard's property collection rather than opening
            // their own.
            CloudRunnerSettings = Add(new Model.CloudRunner.CloudRunnerSettings(root, this, PropertyCollection, false));
        }

        /// <summary>
        /// Determines whether the specified collection is collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns></returns>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) {
            // Any Standard collection below the family collection is accepted as this one's.
            if (!(collection is Standard)) return false;
            return true;
        }


        /// <summary>
        /// Creates the collection.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier) {
            return StandardOperations.CreateStandard();
        }
    }
}
