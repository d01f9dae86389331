/*
 * Configures the Gloss60 gloss scale with an upper value bound of 100. It adds flags for showing
 * absolute or delta values and for pass/fail.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideScaleGloss60Settings : SpectroGuideGlossScaleSettings, IToleranceGroupedScaleSettingsWithPassFailFlag
    {
        public SpectroGuideScaleGloss60Settings(SpectroGuideSettings parent):
            base(parent, NumberRange.Id_SpectroGuideGloss60, Lorvenex.Data.Common.PhysicalDeviceDictionary.MicroGlossGloss60, canSetMaxFailed: true, maxValueAllowed: 100f)
        {
            // This is fixed in the constructor, because the getter-only property cannot change
            // afterwards.
            CanAddDeltaOrAbsolute = true;
            // Defaults are absolute shown, delta hidden and pass/fail on, all stored in this
            // scale's property collection.
            ShowAbsolute = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScaleShowAbsolute), true));
            ShowDelta = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScaleShowDelta), false));
            PassFail = AddProp(new InheritancePropertyBool(PropertyCollection, new PropertyIdentifier(NumberRange.Id_ScalePassFail), true));
        }

        public bool CanAddDeltaOrAbsolute { get; }
        public InheritancePropertyBool PassFail { get; }
        public InheritancePropertyBool ShowDelta { get; }
        public InheritancePropertyBool ShowAbsolute { get; }
    }
}
