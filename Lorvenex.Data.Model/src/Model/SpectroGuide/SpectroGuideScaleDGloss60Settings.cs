/*
 * Configures the dGloss60 gloss scale with all limits editable, no lower value bound and an upper
 * value bound of 100.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideScaleDGloss60Settings : SpectroGuideGlossScaleSettings
    {
        public SpectroGuideScaleDGloss60Settings(SpectroGuideSettings parent)
            : base(parent, NumberRange.Id_SpectroGuideDGloss60, Lorvenex.Data.Common.PhysicalDeviceDictionary.MicroGlossdGloss60, true, true, true, true, null, 100f)
        {
        }
    }
}
