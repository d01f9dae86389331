/*
 * Configures the Gloss60 scale of the MicroGloss settings, which is relevant only when the gloss
 * unit is Gu.
 */
namespace Lorvenex.Data.Model.MicroGloss
{
    /// <summary>
    /// Provides measure settings for microgloss (reflectivity, thickness, gloss).
    /// </summary>
    public class MicroGlossScaleGloss60Settings : MicroGlossScaleSettings
    {
        /// <summary>
        /// The upper bound is the reflectivity cap of 100 carried over by the conversion factor of
        /// the Reflectivity60 scale; a factor of 2 would give 200.
        /// </summary>
        public MicroGlossScaleGloss60Settings(MicroGlossSettings parent) : base(parent, NumberRange.Id_MicroGlossGloss60,
                                                                                Common.PhysicalDeviceDictionary.MicroGlossGloss60, minValueAllowed: 0, maxValueAllowed: Math.BYKmacMath.Instance.GetMicroGlossUnitConversionFactor(NumberRange.Id_MicroGlossReflectivity60.Id).Item2 * 100)
        {
        }

        public override bool IsRelevantFor(UserTypeValue glossUnit, UserTypeValue thicknessUnit)
        {
            return glossUnit == GlossUnitEnum.Gu;
        }
    }
}
