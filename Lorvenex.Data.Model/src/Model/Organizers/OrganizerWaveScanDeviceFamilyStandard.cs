/*
 * Holds the standard settings for a wave-scan device family: input and protection flags, the
 * statistic display, the spectral match curve, plausibility and correction switches, and a nested
 * WaveScanSettings built on the same property collection. Turning SMC on fills in a default
 * StdError for every scale group that has no current value of its own. Turning it off changes
 * nothing here.
 */
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model.WaveScan;
using Lorvenex.Properties;

namespace Lorvenex.Data.Model.Organizers
{
    public class OrganizerWaveScanDeviceFamilyStandard :
        InheritanceFascadeBase
    {
        public InheritancePropertyBool Interrupt { get; }


        public InheritancePropertyBool InputId { get; }


        public InheritancePropertyBool InputComment { get; }


        public InheritancePropertyBool TestSerieProtected { get; }


        public InheritancePropertyEnum StatisticDisplay { get; }


        /// <summary>
        /// Spectral Match Curve
        /// </summary>
        public InheritancePropertyBool SMC { get; }

        public InheritancePropertyBool PlausibilityControl { get; }

        public InheritancePropertyBool Correction { get; }

        /// <summary>
        /// Built first in the constructor so every property and the nested WaveScanSettings can be
        /// attached to it.
        /// </summary>
        public InheritancePropertyCollection PropertyCollection { get; protected set; }

        /// <summary>
        /// Shares this object's property collection; the last constructor argument tells it whether
        /// the family is WaveScan T only.
        /// </summary>
        public WaveScanSettings WaveScanSettings { get; }


        /// <summary>
        /// isWaveScanTSettings is computed by the family settings and only forwarded to
        /// WaveScanSettings.
        /// </summary>
        public OrganizerWaveScanDeviceFamilyStandard(OrganizerFascade root, OrganizerWaveScanDeviceFamilySettings parent, bool isWaveScanTSettings)
            : base(parent)
        {
            PropertyCollection = AddCollection(new InheritancePropertyCollection(root, parent.PropertyCollection, new PropertyCollectionIdentifier(IsCollection, CreateCollection, NumberRangeResources.OrganizerWaveScanDeviceFamilyStandard_Description), this));

            // Interrupt, InputId and InputComment default to false; TestSerieProtected,
            // PlausibilityControl and Correction default to true.
            Interrupt = AddProp(new InheritancePropertyBool(this, PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInterrupt), false));
            InputId = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputId), false));
            InputComment = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedInputComment), false));
            TestSerieProtected = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedTestSerieProtected), true));

            StatisticDisplay = AddProp(new InheritancePropertyEnum(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardStatisticDisplay), StatisticEnum.Instance, StatisticEnum.Average));
            SMC = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardSMC), false));

            PlausibilityControl = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedPlausibilityControl), true));

            Correction = AddProp(new InheritancePropertyBool(this.PropertyCollection, new PropertyIdentifier(NumberRange.Id_StandardAdvancedCorrection), true));
            // Added last, after all properties of this standard exist in the shared collection.
            WaveScanSettings = Add(new WaveScanSettings(root, this, PropertyCollection, false, isWaveScanTSettings));
         
        }

        internal override void OnInheritancePropertyChanged(InheritanceProperty property, string propertyName)
        {
            // The SMC check runs before the base handler, so the defaults are in place before base
            // processing of the same change.
            if (property == SMC)
            {
                if (SMC.Value)
                {
                    // Standard Fehlergrenze setzen
                    foreach(var sg in WaveScanSettings.Children.OfType<WaveScanScaleSettings>().SelectMany(s => s.Children.OfType<WaveScanScaleGroupSettings>(), (s, g) => g))
                    {
                        // Groups that already carry their own StdError are left untouched, so
                        // values set on a group survive enabling SMC.
                        if (!sg.StdError.HasCurrentValue)
                        {
                            sg.StdError.MakeDefault(sg);
                        }
                    }
                }
            }

            base.OnInheritancePropertyChanged(property, propertyName);
        }

        /// <summary>
        /// Only a Standard collection counts as this object's storage.
        /// </summary>
        private bool IsCollection(DataValueCollectionBase<DataValueBase> collection)
        {
            return (collection is Standard);
        }


        /// <summary>
        /// The identifier is ignored; each call creates a new Standard.
        /// </summary>
        private DataValueCollectionBase<DataValueBase> CreateCollection(PropertyCollectionIdentifier identifier)
        {
            return StandardOperations.CreateStandard();
        }
    }
}
