/*
 * Configures the ThicknessMic scale of the MicroGloss settings, which is relevant only when the
 * thickness unit is Mic.
 */
namespace Lorvenex.Data.Model.MicroGloss
{
    /// <summary>
    /// Provides measure settings for microgloss (reflectivity, thickness, gloss).
    /// </summary>
    public class MicroGlossScaleThicknessMicSettings : MicroGlossScaleSettings
    {
        /// <summary>
        /// Only a lower bound of 0 is set, so thickness values have no upper cap here.
        /// </summary>
        public MicroGlossScaleThicknessMicSettings(MicroGlossSettings parent) : base(parent, NumberRange.Id_MicroGlossThicknessMic,
                                                                                     Common.PhysicalDeviceDictionary.MicroGlossThicknessMic, minValueAllowed: 0)
        {
        }

        public override bool IsRelevantFor(UserTypeValue glossUnit, UserTypeValue thicknessUnit)
        {
            return thicknessUnit == ThicknessUnitEnum.Mic;
        }
    }
}
