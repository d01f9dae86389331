/*
 * Configures the Gloss75 scale of the MicroGloss settings, which is relevant only when the gloss
 * unit is Gu.
 */
namespace Lorvenex.Data.Model.MicroGloss
{
    /// <summary>
    /// Provides measure settings for microgloss (reflectivity, thickness, gloss).
    /// </summary>
    public class MicroGlossScaleGloss75Settings : MicroGlossScaleSettings
    {
        /// <summary>
        /// The upper bound is the reflectivity cap of 100 carried over by the conversion factor of
        /// the Reflectivity75 scale; a factor of 2 would give 200.
        /// </summary>
        public MicroGlossScaleGloss75Settings(MicroGlossSettings parent) : base(parent, NumberRange.Id_MicroGlossGloss75,
                                                                                Common.PhysicalDeviceDictionary.MicroGlossGloss75, minValueAllowed: 0, maxValueAllowed: Math.BYKmacMath.Instance.GetMicroGlossUnitConversionFactor(NumberRange.Id_MicroGlossReflectivity75.Id).Item2 * 100)
        {
        }

        public override bool IsRelevantFor(UserTypeValue glossUnit, UserTypeValue thicknessUnit)
        {
            return glossUnit == GlossUnitEnum.Gu;
        }
    }
}
