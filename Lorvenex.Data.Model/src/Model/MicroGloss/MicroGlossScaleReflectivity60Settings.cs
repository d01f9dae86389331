/*
 * Configures the Reflectivity60 scale of the MicroGloss settings, limited to 0 through 100 and
 * relevant only when the gloss unit is R.
 */
namespace Lorvenex.Data.Model.MicroGloss
{
    /// <summary>
    /// Provides measure settings for microgloss (reflectivity, thickness, gloss).
    /// </summary>
    public class MicroGlossScaleReflectivity60Settings : MicroGlossScaleSettings
    {
        public MicroGlossScaleReflectivity60Settings(MicroGlossSettings parent) : base(parent, NumberRange.Id_MicroGlossReflectivity60,
                                                                                       Common.PhysicalDeviceDictionary.MicroGlossReflectivity60, minValueAllowed: 0, maxValueAllowed: 100)
        {
        }

        /// <summary>
        /// The thickness unit is ignored; only the gloss unit selects this scale.
        /// </summary>
        public override bool IsRelevantFor(UserTypeValue glossUnit, UserTypeValue thicknessUnit)
        {
            return glossUnit == GlossUnitEnum.R;
        }
    }
}
