/*
 * Family-level standard for micro gloss devices, built like the film thickness one but with a
 * ThicknessMode enum, defaulting to Auto, next to Interrupt and MicroGlossSettings. Its child
 * collection sits under the family settings' collection, accepts only Standard items and creates
 * new ones through StandardOperations. Making the standard default activates Gloss20, Gloss60,
 * Gloss85 and ThicknessMic.
 */
using Lorvenex.Data.Model.MicroGloss;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerMicroGlossDeviceFamilyStandard : InheritanceFascadeBase
    {
        public InheritancePropertyBool Interrupt { get; private set; }

        public MicroGlossSettings MicroGlossSettings { get; private set; }
        public InheritancePropertyCollection PropertyCollection { get; protected set; }
        public InheritancePropertyEnum ThicknessMode { get; private set; }

        public OrganizerMicroGlossDeviceFamilyStandard(OrganizerFascade root, OrganizerMicroGlossDeviceFamilySettings parent)
            : base(parent)
        {
            // Must be created before the properties and settings below, which all live in it.
            PropertyCollection = AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection,  new PropertyCollectionIdentifier(IsCollection, this.CreateCollection, NumberRangeResources.OrganizerCloudRunnerDeviceFamilyStandard_Description), this));
            Interrupt = AddProp(new InheritancePropertyBool(this, PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInterrupt), false));
            ThicknessMode = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_OrganizerMicroGlossScaleThicknessMode), ThicknessModeEnum.Instance, ThicknessModeEnum.Auto));

            MicroGlossSettings = Add(new MicroGlossSettings(root, this, PropertyCollection, false));
        }

        internal override void MakeDefault()
        {
            // Base defaults are applied before the four values are activated.
            base.MakeDefault();

            MicroGlossSettings.Gloss20.Activate();
            MicroGlossSettings.Gloss60.Activate();
            MicroGlossSettings.Gloss85.Activate();
            MicroGlossSettings.ThicknessMic.Activate();
        }

        /// <summary>
        /// True only for Standard instances; null and other types give false.
        /// </summary>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection) 
        {
            if (!(collection is Standard))
            {
                return false;
            }

            return true;
        } 

        /// <summary>
        /// The identifier is not used.
        /// </summary>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return StandardOperations.CreateStandard();
        }
    }
}
