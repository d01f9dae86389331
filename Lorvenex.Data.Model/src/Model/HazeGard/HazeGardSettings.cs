/*
 * Builds the haze-meter settings by adding seven scale settings as children, each made from a
 * settings id, a property id and the device scale looked up in the physical device dictionary,
 * then adding one measurement count as a property. For each standard, transmittance is created
 * before haze, and clarity comes last. GetRelevantIds lists the same settings ids in that same
 * order, followed by the count id.
 */
using Lorvenex.Data;
using System.Collections.Generic;

namespace Lorvenex.Data.Model.HazeGard
{
    /// <summary>
    /// Holds transmittance and haze scales for three standards plus clarity, always with tolerances
    /// enabled.
    /// </summary>
    public class HazeGardSettings : ToleranceSettingsFascade
    {
        /// <summary>
        /// These are getter-only, so each scale is set once in the constructor and never replaced
        /// afterwards.
        /// </summary>
        public HazeGardScaleSettings HazeASTMC { get; }
        public HazeGardScaleSettings TransmittanceASTMC { get; }
        public HazeGardScaleSettings HazeASTMA { get; }
        public HazeGardScaleSettings TransmittanceASTMA { get; }
        public HazeGardScaleSettings HazeISO { get; }
        public HazeGardScaleSettings TransmittanceISO { get; }
        public HazeGardScaleSettings Clarity { get; }
        /// <summary>
        /// This is registered through AddProp rather than Add, so it is a property of this block
        /// and not a child scale.
        /// </summary>
        public InheritancePropertyInt32 CountMeasure { get; }

        public HazeGardSettings(InheritanceFascadeRoot root, InheritanceFascadeBase parent, InheritancePropertyCollection propertyCollection) : base(root, parent, propertyCollection, true)
        {
            // Each scale is bound to its device scale by a fixed number, each used once.
            var dict = Common.PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;
            // Add registers the scale as a child, and its result is what the getter-only property
            // receives. The first id is the one GetRelevantIds reports, while the second id is
            // passed only here.
            TransmittanceASTMC = Add<HazeGardScaleTransmittanceSettings>(new HazeGardScaleTransmittanceSettings(this, NumberRange.Id_HazeGardTransmittanceASTMC, NumberRange.Id_HazeGardTransmittanceASTMCProperty, dict.GetDeviceScale(NumberRange.ScaleIdTransmittanceASTMC)));
            HazeASTMC = Add<HazeGardScaleHazeSettings>(new HazeGardScaleHazeSettings(this, NumberRange.Id_HazeGardHazeASTMC, NumberRange.Id_HazeGardHazeASTMCProperty, dict.GetDeviceScale(NumberRange.ScaleIdHazeASTMC)));

            TransmittanceASTMA = Add<HazeGardScaleTransmittanceSettings>(new HazeGardScaleTransmittanceSettings(this, NumberRange.Id_HazeGardTransmittanceASTMA, NumberRange.Id_HazeGardTransmittanceASTMAProperty, dict.GetDeviceScale(NumberRange.ScaleIdTransmittanceASTMA)));
            HazeASTMA = Add<HazeGardScaleHazeSettings>(new HazeGardScaleHazeSettings(this, NumberRange.Id_HazeGardHazeASTMA, NumberRange.Id_HazeGardHazeASTMAProperty, dict.GetDeviceScale(NumberRange.ScaleIdHazeASTMA)));

            TransmittanceISO = Add<HazeGardScaleTransmittanceSettings>(new HazeGardScaleTransmittanceSettings(this, NumberRange.Id_HazeGardTransmittanceISO, NumberRange.Id_HazeGardTransmittanceISOProperty, dict.GetDeviceScale(NumberRange.ScaleIdTransmittanceISO)));
            HazeISO = Add<HazeGardScaleHazeSettings>(new HazeGardScaleHazeSettings(this, NumberRange.Id_HazeGardHazeISO, NumberRange.Id_HazeGardHazeISOProperty, dict.GetDeviceScale(NumberRange.ScaleIdHazeISO)));


            // Clarity has no transmittance partner and uses its own settings type, built with the
            // same kind of arguments as the pairs above.
            Clarity = Add<HazeGardScaleClaritySettings>(new HazeGardScaleClaritySettings(this, NumberRange.Id_HazeGardClarity, NumberRange.Id_HazeGardClarityProperty, dict.GetDeviceScale(NumberRange.ScaleIdClarity)));
            // Shared measurement count for all haze-meter scales, default 1.
            this.CountMeasure = AddProp(new InheritancePropertyInt32(propertyCollection, new PropertyIdentifier(NumberRange.Id_StandardCountMeasureHaze), 1, 1, null));
        }
        /// <summary>
        /// Ids this settings block reports as its own, yielded lazily in the order below.
        /// </summary>
        public static IEnumerable<NumberRange.NumberRangeId> GetRelevantIds()
        {
            // Only the settings ids are yielded, never the property ids passed alongside them in
            // the constructor.
            yield return NumberRange.Id_HazeGardTransmittanceASTMC;
            yield return NumberRange.Id_HazeGardHazeASTMC;
            yield return NumberRange.Id_HazeGardTransmittanceASTMA;
            yield return NumberRange.Id_HazeGardHazeASTMA;
            yield return NumberRange.Id_HazeGardTransmittanceISO;
            yield return NumberRange.Id_HazeGardHazeISO;
            yield return NumberRange.Id_HazeGardClarity;
            yield return NumberRange.Id_StandardCountMeasureHaze;
        }
    }
}
